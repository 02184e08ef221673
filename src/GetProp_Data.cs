/*
 * Plain data holder pairing a car with a prop type, with no behavior.
 */
using UnityEngine;

public class GetProp_Data
{

    public CarBase car;
    public PropType propType;
}

using UnityEngine;

/// <summary>
/// Shows the car body with its main colour texture, or plain without it (a car not bought yet).
/// </summary>
public class SetCarMainColor : MonoBehaviour
{
    public bool isColorOn = true;
    Texture colorTexture;

    public void EnableCarColor(bool on)
    {
        Material mat = renderer.sharedMaterial;
        if (isColorOn)
        {
            colorTexture = mat.mainTexture;
        }
        mat.mainTexture = on ? colorTexture : null;
        isColorOn = on;
    }
}

/// <summary>
/// A serializable team member record that holds only a name.
/// </summary>
[System.Serializable]
public class TeamMemberData
{
    public string name;
}

/// <summary>
/// A class that declares no members.
/// </summary>
public class SAM_Definitions {
}

/// <summary>
/// Three-case enum whose default zero value is Sphere, followed by Cube and Capsule.
/// </summary>
public enum ObjType
{
    Sphere,
    Cube,
    Capsule
}

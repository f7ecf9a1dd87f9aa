/// <summary>
/// Internal class with no fields or state, holding only an empty public constructor.
/// </summary>
internal class Placeholder
{
    public Placeholder()
    {
    }
}

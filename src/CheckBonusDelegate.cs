/// <summary>
/// Callback type that takes no arguments and returns nothing; several methods can be combined into
/// one instance.
/// </summary>
public delegate void CheckBonusDelegate();

/// <summary>
/// Declares a callback type that takes one string and returns nothing.
/// </summary>
public delegate void StringCallback (string value);

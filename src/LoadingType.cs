/// <summary>
/// Scene loading modes: normal, asynchronous, additive, or additive and asynchronous together.
/// </summary>
public enum LoadingType
{
    Normal,
    Async,
    Additive,
    AdditiveAsync
}

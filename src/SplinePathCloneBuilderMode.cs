/// <summary>
/// Clone each object individually or as one group along a path.
/// </summary>
public enum SplinePathCloneBuilderMode
{
    CloneIndividual,
    CloneGroup
}

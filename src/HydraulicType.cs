/// <summary>
/// Two modes, named Plane and Word3D.
/// </summary>
public enum HydraulicType
{
    Plane,
    Word3D
}

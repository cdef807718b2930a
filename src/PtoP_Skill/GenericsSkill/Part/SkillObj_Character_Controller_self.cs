/// <summary>
/// Type tags for GameObject, string, int, float and enum values, from 0.
/// </summary>
public enum Tools_SystemTypeOf
{
    Type_GameObject = 0,
    Type_string,
    Type_int,
    Type_float,
    Type_Enum,
}

/*
 * Serializable two-case enum; its default zero value is Match_3_or_more_Tiles, not Custom.
 */
using System;

[Serializable]
public enum BehaviourType
{
    Match_3_or_more_Tiles,
    Custom
}

using System;

/// <summary>
/// Affects how the server will cache events to be sent to players that join later.
/// </summary>
/// <remarks>
/// Each event can be cached with different options, so players can join a room but still get only the events they are
/// interested in.
/// 
/// Caching an event will override what type of caching was previously at some event code.
/// </remarks>
public enum EventCaching : byte
{
    /// <summary>
    /// The byte base type keeps every value within 0 to 255.
    /// </summary>
    DoNotCache = 0x0,
    [Obsolete]
    MergeCache = 0x1,
    [Obsolete]
    ReplaceCache = 0x2,
    [Obsolete]
    RemoveCache = 0x3,
    AddToRoomCache = 0x4,
    AddToRoomCacheGlobal = 0x5,
    RemoveFromRoomCache = 0x6,
    RemoveFromRoomCacheForActorsLeft = 0x7,
    /// <summary>
    /// Values 8 and 9 are unassigned; the slice options run from 0x0A to 0x0D.
    /// </summary>
    SliceIncreaseIndex = 0x0A,
    SliceSetIndex = 0x0B,
    SlicePurgeIndex = 0x0C,
    SlicePurgeUpToIndex = 0xD,
}

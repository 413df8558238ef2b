/// <summary>
/// Options to optimize the communication of PhotonViews, controling how they serialize outgoing data
/// </summary>
/// <remarks>
/// Note that UDP is an unreliable protocol - packages can get lost while UDP will try to resend 
/// them as long as possible. If data gets lost by UDP, it won't trigger a error on the receiver but 
/// just get "lost". 
///
/// Cases you can consider Unreliable:
/// - Object's movement (as this is continuous and fast)
/// - Particles (too many updates may be send, that's fine)
/// - etc
///
/// Cases you DON'T want Unreliable:
/// - Events: Authorative results for everyone, e.g. objects destroyed or spawned
/// - Chat Messages: must arrive
/// - Achievements
/// </remarks>
///
public enum ViewSynchronization
{
    /// <summary>
    /// Off stops serialization of the view entirely; the explicit numbers keep values stable if
    /// members are reordered.
    /// </summary>
    Off = 0,
    
    /// <summary>
    /// Reliable delivery sends only changed values, so lost packets are resent rather than skipped.
    /// </summary>
    ReliableDeltaCompressed = 1,
    
    /// <summary>
    /// Sends every update unreliably; a lost packet is simply replaced by the next one.
    /// </summary>
    Unreliable = 2,
    
    /// <summary>
    /// Unreliable like the above, but skips sending while the values stay unchanged.
    /// </summary>
    UnreliableOnChange = 3,
}
/// <summary>
/// Buffered targets are also delivered to players who join the room later.
/// </summary>
public enum PhotonTargets
{
    All,                // every player get's the event, active and inactive but in the room
    Others,             // everyone else but not this client
    MasterClient,       // the player who is master client - can be anyone
    AllBuffered,        // every player gets the event and it gets saved in the room for players that join later as well
    OthersBuffered      // everyone else but not this client and it gets buffered as well for "late" players
}
/// <summary>
/// Options to optimize the communication of Network RigidBodys
/// </summary>
/// <remarks>
/// If nothing of the RigidBody should be serialized aka all OnSerializeRigidBody Flags are turned off,
/// you can turn off the PhotonRigidbodyView for better performance.
/// </remarks>
///
public enum OnSerializeRigidBody
{
    /// <summary>
    /// Angular velocity is not sent with this choice.
    /// </summary>
    OnlyVelocity,           // Synchronize only veloctiy
    OnlyAngularVelocity,    // Synchronize only angular velocity
    All                     // synchronize both
}
/// <summary>
/// Options to optimize the communication of Network Transforms
/// </summary>
public enum OnSerializeTransform
{
    OnlyPosition,           // Only Synchronize the Position
    OnlyRotation,           // Only Synchronize the Rotation
    OnlyScale,              // Only Synchronize the Scale
	/// <summary>
	/// Scale is left out here, so scale changes stay local.
	/// </summary>
	PositionAndRotation,	// Synchronize the Position and the Rotation, but not the Scale
    All                     // Synchronize Position, Rotation and Scale
}
/// <summary>
/// Each level includes the messages of the levels before it.
/// </summary>
public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full
}
/// <summary>
/// Used to define, which random room to join. See Operation JoinRandomRoom for more details.
/// </summary>
/// <remarks>
/// In SQL-Lobby, a slightly different filter or request is used for Matchmaking. ExpectedProperties will be ignored but no harm if set.
/// See: JoinRandomRoom
/// </remarks>
public enum MatchmakingMode : byte
{
    /// <summary>Fills up rooms (oldest first) to ensure players get to play with others.</summary>
    FillRoom,
    /// <summary>Distributes players across available rooms sequentially but takes filter into account. Without filter, rooms get players evenly distributed.</summary>
    SerialMatching,
    /// <summary>Joins a (fully) random room. Expected properties must be defined or the join will most likely fail (as the room is filled surely).</summary>
    RandomMatching,
}

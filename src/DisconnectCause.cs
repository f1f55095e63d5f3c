/// <summary>
/// Reasons a connection ended, each tied to a fixed numeric code; the members are not listed in
/// code order, so compare by name or value.
/// </summary>
public enum DisconnectCause
{
    DisconnectByServerUserLimit = 1042,
    ExceptionOnConnect = 1023,
    DisconnectByServerTimeout = 1041,
    DisconnectByServerLogic = 1043,
    Exception = 1026,
    InvalidAuthentication = 0x7fff,
    MaxCcuReached = 0x7ff5,
    InvalidRegion = 0x7ff4,
    SecurityExceptionOnConnect = 1022,
    DisconnectByClientTimeout = 1040,
    InternalReceiveException = 1039,
    AuthenticationTicketExpired = 0x7ff1
}

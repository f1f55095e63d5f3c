/// <summary>
/// Used to define the Custom Authentication service that the Photon Server should use to authenticate this client.
/// </summary>
/// <remarks>
/// To use Photon's own serverside account system, leave the setting PhotonServerSettings.AuthMode as is.
/// For Custom Authentication, set the PhotonServerSettings.AuthMode to AuthModeOption.Auth.
/// 
/// For PlayStation and Xbox accounts, you need an account service setup through Photon.
/// </remarks>
public enum CustomAuthenticationType : byte
{
    /// <summary>Use a custom authentification service.</summary>
    Custom = 0,

    /// <summary>Authenticates users by their Steam Account. Set auth parameters accordingly!</summary>
    Steam = 1,

    /// <summary>Authenticates users by their Facebook Account. Set auth parameters accordingly!</summary>
    Facebook = 2,

    /// <summary>Authenticates users by their Oculus Account and token.</summary>
    Oculus = 3,

    /// <summary>Authenticates users by their PSN Account and token.</summary>
    PlayStation = 4,

    /// <summary>Authenticates users by their Xbox Account and XSTS token.</summary>
    Xbox = 5,

    /// <summary>Disables custom authentification. Same as not providing any AuthenticationValues for connect (more precisely for OpAuthenticate).</summary>
    None = byte.MaxValue
}

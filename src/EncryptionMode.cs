/// <summary>
/// Available options for secure communication between client and server. 
/// </summary>
/// <remarks>
/// Indicates the level of security and performance for encrypted communication.
/// 
/// AEAD = Authenticated Encryption with Associated Data
/// 
/// PayloadEncryption (AEAD mode) fully encrypts each payload and adds HMAC/SHA256 to each message for integrity verification.
/// 
/// DatagramEncryption (AEAD mode) encrypts the entire datagram (after header) and adds HMAC/SHA256 to each message for integrity verification. Minimal data overhead.
/// </remarks>
public enum EncryptionMode
{
    /// <summary>Each payload is fully encrypted.</summary>
    PayloadEncryption,
    /// <summary>The entire datagram is encrypted. Small overhead to encrypt.</summary>
    DatagramEncryption = 10
}

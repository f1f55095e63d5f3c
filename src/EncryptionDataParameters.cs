/// <summary>
/// Data container for passing info about the encryption mode.
/// </summary>
/// <remarks>
/// AEAD = Authenticated Encryption with Associated Data
/// </remarks>
public static class EncryptionDataParameters
{
    /// <summary>AEAD Mode: 0 = AEAD_AES_128_GCM, 1 = AEAD_AES_256_GCM or 2 = AEAD_AES_128_GCM_IV_CTR</summary>
    public const byte Mode = 0;
    /// <summary>Secret for AEAD Mode 1. Expects 32 bytes as a byte[] or arrays of bytes.</summary>
    public const byte Secret1 = 1;
    /// <summary>Secret for AEAD Mode 2. Expects 32 bytes as a byte[] or arrays of bytes.</summary>
    public const byte Secret2 = 2;
}

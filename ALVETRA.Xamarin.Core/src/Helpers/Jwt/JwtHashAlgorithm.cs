namespace ALVETRA.Xamarin.Core.Helpers.Jwt
{
    /// <summary>
    /// Hashing algorithms supported for JWT token signature.
    /// </summary>
    public enum JwtHashAlgorithm
    {
        /// <summary>
        /// One RSA algorithm and two HMAC sizes can be chosen for signatures.
        /// </summary>
        RS256,
        HS384,
        HS512
    }
}

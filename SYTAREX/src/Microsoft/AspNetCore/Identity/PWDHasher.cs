/*
 * Declares password-hashing contracts: verification outcomes, two compatibility modes, an
 * interface that hashes a password and checks one against a stored hash, and a generic options
 * accessor exposing a single Value.
 */
using System;

using Microsoft.AspNetCore.Cryptography.KeyDerivation;
using System.Security.Cryptography;

using System.Security.Principal;

namespace Microsoft.AspNetCore.Identity
{
    /// <summary>
    /// Failed is 0, so a default-initialized result reads as a failure.
    /// </summary>
    public enum PasswordVerificationResult { Failed = 0, Success = 1, SuccessRehashNeeded = 2}
    public enum PasswordHasherCompatibilityMode
    {
        IdentityV2, IdentityV3
    }
    public interface IPasswordHasher
    {
        string HashPassword(string password);
        PasswordVerificationResult VerifyHashedPassword(string hashedPassword, string providedPassword);
    }



}
namespace Microsoft.Extensions.Options
{
    //
    // Type parameters:
    //   TOptions:
    //     The type of options being requested.
    public interface IOptions<out TOptions> where TOptions : class, new()
    {
        TOptions Value { get; }
    }
}

/*
 * Reads the first claim of a given type, throwing by default when it is absent, empty or
 * whitespace; passing false returns that null or blank value instead.
 */
using System;
using System.Security.Claims;
using Common.Security;

namespace Common.Security
{
    public static class ClaimsPrincipalExtensions
    {

        internal static string FindFirstValue(this ClaimsPrincipal principal, string claimType, bool throwIfNotFound = true)
        {
            var value = principal.FindFirst(claimType)?.Value;
            if (throwIfNotFound && string.IsNullOrWhiteSpace(value))
                throw new InvalidOperationException($"The supplied principal does not contain a claim of type {claimType}");
            return value;
        }
    }
}

/*
 * Generates, saves and loads a 2048-bit RSA key pair, private parts included, as a JSON file on
 * disk. GetRSAKey uses the static RsaConfigPath: it writes a new key there through
 * GenerateKeyAndSave when no file exists, then builds the key from that file through
 * GetKeyParameters. The private nested class copies each RSAParameters field to and from a
 * settable byte-array property so Json.NET can write and read the whole key.
 */
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;

namespace Common.Security.Authentication.Token
{
    public static class RSAKeyUtils
    {
        /// <summary>
        /// Must be set before GetRSAKey runs; the same path is both checked for existence and
        /// written to when the file is missing.
        /// </summary>
        public static string RsaConfigPath;

        public static RSAParameters GetRandomKey()
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                try
                {
                    // Passing true exports the private fields (D, DP, DQ, InverseQ, P, Q) as well
                    // as Modulus and Exponent; without them the saved file could not be used to
                    // sign.
                    return rsa.ExportParameters(true);
                }
                finally
                {
                    // Turning off persistence before the provider is disposed keeps the generated
                    // key out of the Windows key container; the parameters already exported are
                    // not affected.
                    rsa.PersistKeyInCsp = false;
                }
            }
        }

        public static void GenerateKeyAndSave(string file)
        {
            var key = GetRandomKey();
            var sRSA = new SerializableRSAParameters();
            sRSA.InjectParameters(key);

            // Overwrites any file at the path; Json.NET writes each byte array as a base64 string,
            // so the file holds the private key in readable form.
            File.WriteAllText(file, JsonConvert.SerializeObject(sRSA));
        }

        public static RSAParameters GetKeyParameters(string file)
        {
            if (!File.Exists(file))
                throw new FileNotFoundException("Check configuration - cannot find auth key file: " + file);

            var key = JsonConvert.DeserializeObject<SerializableRSAParameters>(File.ReadAllText(file));

            return key.ExtractRSAParameters();
        }

        public static RsaSecurityKey GetRSAKey()
        {
            // Generating only when the file is absent means the first run creates the key and
            // later runs and restarts reuse it; deleting the file gives a new key on the next
            // call.
            if (!File.Exists(RsaConfigPath))
            {
                GenerateKeyAndSave(RsaConfigPath);
            }
            // The key is reloaded from disk even right after generating it, so both paths build
            // the key the same way from the saved file.
            var key = new RsaSecurityKey(GetKeyParameters(RsaConfigPath));

            return key;
        }
        /// <summary>
        /// This class was added as an option to Serialize the private key (which is missing in the default implementation)
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private class SerializableRSAParameters
        {
            public byte[] D { get; set; }
            public byte[] DP { get; set; }
            public byte[] DQ { get; set; }
            public byte[] Exponent { get; set; }
            public byte[] InverseQ { get; set; }
            public byte[] Modulus { get; set; }
            public byte[] P { get; set; }
            public byte[] Q { get; set; }

            public void InjectParameters(RSAParameters p)
            {
                D = p.D;
                DP = p.DP;
                DQ = p.DQ;
                Exponent = p.Exponent;
                InverseQ = p.InverseQ;
                Modulus = p.Modulus;
                P = p.P;
                Q = p.Q;
            }

            public RSAParameters ExtractRSAParameters()
            {
                return new RSAParameters
                {
                    D = D,
                    DP = DP,
                    DQ = DQ,
                    Exponent = Exponent,
                    InverseQ = InverseQ,
                    Modulus = Modulus,
                    P = P,
                    Q = Q,
                };
            }
        }
    }
}

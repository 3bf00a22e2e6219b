// Stand-in for Selnevel.ManagementConsole.Framework.KeyRingManagement.Model.SymmetricEncryptedData
// of the console (host): cipher text and the initial vector it was encrypted with.
using System;

namespace Selnevel.ManagementConsole.Framework.KeyRingManagement.Model
{
    [Serializable]
    public partial class SymmetricEncryptedData
    {
        public SymmetricEncryptedData(byte[] data, byte[] initialVector)
        {
            Data = data;
            InitialVector = initialVector;
        }

        /// <summary>Cipher text.</summary>
        public byte[] Data { get; private set; }

        /// <summary>Initial vector of the encryption.</summary>
        public byte[] InitialVector { get; private set; }
    }
}

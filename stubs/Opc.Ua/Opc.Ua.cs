// Stand-in for the OPC UA stack (Opc.Ua), not the real library: only the members 002 uses.
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Opc.Ua
{
    public class NodeId
    {
        public NodeId(uint value, ushort namespaceIndex)
        {
            Identifier = value;
            NamespaceIndex = namespaceIndex;
        }

        public uint Identifier { get; }
        public ushort NamespaceIndex { get; }
    }

    public delegate void CertificateValidationEventHandler(CertificateValidator sender, CertificateValidationEventArgs e);

    public class CertificateValidationEventArgs
    {
        public CertificateValidationEventArgs(X509Certificate2 certificate)
        {
            Certificate = certificate;
        }

        public X509Certificate2 Certificate { get; }
        public bool Accept { get; set; }
    }

    /// <summary>The stack raises CertificateValidation for a server certificate it does not trust.</summary>
    public class CertificateValidator
    {
        /// <summary>
        /// Nothing in this stub ever raises this event, whereas the OPC UA stack's validator raises
        /// it while validating a certificate that fails.
        /// </summary>
        public event CertificateValidationEventHandler CertificateValidation;
    }

    public class ApplicationConfiguration
    {
        public CertificateValidator CertificateValidator { get; } = new CertificateValidator();
        public SecurityConfiguration SecurityConfiguration { get; } = new SecurityConfiguration();
    }

    public class SecurityConfiguration
    {
        public CertificateTrustList TrustedPeerCertificates { get; } = new CertificateTrustList();
    }

    public interface ICertificateStore
    {
        Task Add(X509Certificate2 certificate);
    }

    /// <summary>Kept in the current user's TrustedPeople store.</summary>
    public class CertificateTrustList
    {
        /// <summary>
        /// This always opens the current user's TrustedPeople X509 store. The OPC UA stack instead
        /// opens the store named by the trust list's StoreType and StorePath.
        /// </summary>
        public ICertificateStore OpenStore()
        {
            return new X509TrustStore();
        }

        private class X509TrustStore : ICertificateStore
        {
            public Task Add(X509Certificate2 certificate)
            {
                using (var store = new X509Store(StoreName.TrustedPeople, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(certificate);
                }
                return Task.CompletedTask;
            }
        }
    }
}

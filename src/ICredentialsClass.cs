/*
 * Declares how credential key-value data is stored for a user and provider, cleared by provider
 * name, and read back by provider name.
 */
using System.Collections.Generic;

namespace NorveLio
{
    public interface ICredentialsClass
    {
        void Store(string userId, string providerName, IDictionary<string, string> data);
        void Clear(string providerName);
        Dictionary<string, string> Retreive(string providerName);
    }
}

/*
 * Declares a contract for picking a private key, reporting the outcome as a Windows Forms dialog
 * result, with hashing supplied by the caller.
 */
using System;
using System.Windows.Forms;

namespace galvotor.OffSite.ServiceLayer.Interfaces.Contract
{
    public interface IContractKeySelector
    {
         
        DialogResult GetPrivateKey(string currentKeyHash, Func<string, string> hashMethod, bool immediatelyCreateNew = false, string currentKey = null);
        string NewKey { get; }
        string CreateNewKey();
    }
}

/*
 * Holds one wireless profile's name, authentication mode, algorithms, key index and key strings,
 * all set once by the constructor. The private setters mean no code outside the class can change
 * them afterwards. GetSSIDName turns the name into a label for display.
 */
namespace Intel.Wireless.ComputeContinuum.Dashboard.ViewModel
{
using MiniDashboardLib;

public class Profile
{
    public Profile(
        string ssid,
        Enum_IntelAuthMode authMode,
        Enum_IntelAlgorithm algo,
        Enum_IntelUserAlgorithm userAlgo,
        ushort keyID,
        string psk,
        string pskPassphrase,
        string secondaryKey,
        string wep1)
    {
        this.SSID = ssid;
        this.AuthMode = authMode;
        this.Algorithm = algo;
        this.UserAlgorithm = userAlgo;
        this.KeyId = keyID;
        this.Psk = psk;
        this.PskPassphrase = pskPassphrase;
        this.SecondaryKey = secondaryKey;
        this.Wep1 = wep1;
    }

    public string GetSSIDName()
    {
        return string.IsNullOrEmpty(this.SSID) ? "<none>" : this.SSID;
    }

    //The properties of a profile.
    public string SSID
    {
        get; private set;
    }

    public Enum_IntelAuthMode AuthMode
    {
        get; private set;
    }

    public Enum_IntelAlgorithm Algorithm
    {
        get; private set;
    }

    public Enum_IntelUserAlgorithm UserAlgorithm
    {
        get; private set;
    }

    public ushort KeyId
    {
        get; private set;
    }

    public string Psk
    {
        get; private set;
    }

    public string PskPassphrase
    {
        get; private set;
    }

    public string SecondaryKey
    {
        get; private set;
    }

    public string Wep1
    {
        get; private set;
    }
}
}

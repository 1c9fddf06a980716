/*
 * Decides whether the full version is licensed. IsFullVersion reads a stored license value from
 * the game's key under HKEY_LOCAL_MACHINE, and IsKeyValid decrypts it and compares it with each
 * Name element of an embedded XML resource. Only a match sets Globals.x1blnmk and returns true.
 * WriteValidKeyToRegistry stores a value under the same key and name.
 */
using System;
using System.Reflection;
using System.IO;
using Microsoft.Win32;
using System.Xml;

public class ShareWare
{
    public ShareWare()
    {
    }
    /// <summary>
    /// Assume NOT.
    /// </summary>
    /// <returns>Is Full.</returns>
    public bool IsFullVersion()
    {
        RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\SysaLia_LandOfArcania");
        if (key != null)
        {
            InitializeGame.Log("Registry Key exists");
            string val;
            val = (string)key.GetValue("License Key");
            // A missing key and a missing value both give false and leave the global flag
            // untouched.
            if (val == null)
            {
                InitializeGame.Log("License Key does not exist!");
            }
            else
            {
                InitializeGame.Log("License Key exists!");
                bool bIsValid = IsKeyValid(val);
                if (bIsValid)
                {
                    Globals.x1blnmk = true;
                    return true;
                }
                return false;
            }
        }
        else
        {
            InitializeGame.Log("Registry Key does not exist");
            return false;
        }
        return false;
    }
    public bool IsKeyValid(string val)
    {
        // This function decrypts the sent value to see if it equals one of the 
        //		preset values in NPC_Info.XML...
        val = Encryption.Decrypt(val);
        XmlDocument xmlDoc = new XmlDocument();
        Assembly assys = Assembly.GetAssembly(this.GetType());
        Stream manifestResourceStream = assys.GetManifestResourceStream("SolraTec.Data.NPC_INFO.xml");
        // Decrypt runs before this try, so anything it throws reaches the caller. A missing
        // resource or malformed XML is caught below and gives false.
        try
        {
            xmlDoc.Load(manifestResourceStream);
            XmlNodeList val_names = xmlDoc.GetElementsByTagName("Name");
            bool bFound = false;
            for (int z = 0; z < val_names.Count; z++)
            {
                // Exact, case-sensitive match against the text of any Name element anywhere in the
                // document.
                if (val.Equals(val_names[z].InnerText))
                {
                    bFound = true;
                    InitializeGame.Log("Key is Valid!");
                }
            }
            if (bFound)
            {
                return true;
            }
            return false;
        }
        catch (Exception exc)
        {
            InitializeGame.Log("***Error in embedded NPC_INFO.xml: " + exc.ToString());
            return false;
        }
    }

    public void WriteValidKeyToRegistry(string val)
    {
        RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\SysaLia_LandOfArcania");
        // The value is written as given, and IsFullVersion decrypts what it reads, so callers must
        // pass the still-encrypted form.
        key.SetValue("License Key", val);
    }
}

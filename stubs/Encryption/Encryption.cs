// Stand-in for the licence-key cipher (Encryption.Decrypt, called by ShareWare.IsKeyValid). The real
// cipher is not in the sources and is not reproduced: this decodes nothing and returns a value that
// matches no <Name> in the NPC data, so every licence key is refused and the game runs as its demo.
public static class Encryption
{
    /// <summary>
    /// Returns "\0" whatever it is given. XML text cannot contain U+0000, so the result equals no
    /// Name element, not even an empty one.
    /// </summary>
    public static string Decrypt(string value)
    {
        return "\0";
    }
}

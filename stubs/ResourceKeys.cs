// Stand-in for the program's hidden string table, which this project does not have and decodes
// none of: each key gives back its own number as its text.
internal static class ResourceKeys
{
    public static string GetString(int key)
    {
        return key.ToString();
    }
}

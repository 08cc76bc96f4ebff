// Stand-in for the program's table of hidden strings, which is not part of these sources.
// Get decodes nothing: it returns a placeholder made from the id alone, its decimal digits.
static class Strings
{
    public static string Get(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}

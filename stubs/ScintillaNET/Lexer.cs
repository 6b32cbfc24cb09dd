// Stand-in for ScintillaNET.Lexer (ScintillaNET library, not served by a package registry):
// the lexer that colours the text of a Scintilla control.
namespace ScintillaNET
{
    /// <summary>
    /// Lexers of the Scintilla control.
    /// </summary>
    public enum Lexer
    {
        /// <summary>No lexing: the text keeps the default style.</summary>
        Null = 1,

        /// <summary>C, C++, C#, Java and JavaScript.</summary>
        Cpp = 3
    }
}

// Stand-in for the SimpleJSON plug-in: src/ only imports the namespace (three Rummy files) and calls nothing in it.
namespace SimpleJSON
{
    // A type is needed so that the namespace exists in the stand-in assembly.
    public abstract class JSONNode
    {
    }
}

namespace Cyvoto.Client.Common.Enums
{
    /// <summary>
    /// Kinds of saved-query tree nodes; the names double as default node names.
    /// </summary>
    public enum QueryTreeNodeType
    {
        Folder,
        Query
    }
}

namespace Cyvoto.Client.Common.Exceptions
{
    /// <summary>
    /// A file the program keeps could not be read as what it should hold.
    /// </summary>
    public class InvalidFileContentException : Exception
    {
        public InvalidFileContentException(string message) : base(message)
        {
        }
    }
}

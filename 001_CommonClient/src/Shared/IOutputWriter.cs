using System;

namespace Common.Client.Shared
{
    /// <summary>
    /// General utilities for the file system and other things.
    /// </summary>
    public interface IOutputWriter
    {
        /// <summary>
        /// Reads the contents of a file specified by its parameters and returns its content.
        /// </summary>
        /// <param name="fullFileName">The fully-qualified file name.</param>
        /// <param name="readDataType">A label which represents the parser to be used.</param>
        /// <param name="defaultValue">The value used when nothing can be read.</param>
        object Read(string fullFileName, string readDataType, object? defaultValue);

        /// <summary>
        /// Writes text to a file specified by its parameters.
        /// </summary>
        /// <param name="fullFileName">The fully-qualified file name.</param>
        /// <param name="text">The text to put in the file.</param>
        void Write(string fullFileName, string text, object writeDataType, object serverConfig);

        /// <param name="writeDataType">
        /// A label which represents the presentation to be used.
        /// </param>
        void Write(object? serverConfig, string fullFileName, string writeDataType);
        
        /// <summary>
        /// Returns a string made from the text given to writer.
        /// </summary>
        string Capture(Action<string> writer);

        int GetWidth();

        int GetHeight();

        int GetLeft();

        /// <summary>
        /// Reads text and returns it as a string.
        /// </summary>
        string ReadText();
    }
}

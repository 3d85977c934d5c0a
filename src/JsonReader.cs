/*
 * Builds a string dictionary from a stream, one entry per line, keyed by the quoted text before
 * '='.
 */
using System.Collections.Generic;
using System.IO;

namespace Move_Editor
{
    public class ReaderTexttoJson
    {
        public Dictionary<string, string> json;

        public ReaderTexttoJson(StreamReader streamReader)
        {
            json = new Dictionary<string, string>();
            while (!streamReader.EndOfStream)
            {
                string[] Field = streamReader.ReadLine().Split('=');
                // For example, "name"=Tackle stores key name with value Tackle, and a repeated key
                // makes Add throw.
                json.Add(Field[0].Split('"')[1], Field[1]);
            }
        }
    }
}

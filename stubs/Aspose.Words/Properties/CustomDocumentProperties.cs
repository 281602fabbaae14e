// Stand-in for Aspose.Words.Properties.CustomDocumentProperties (paid library, not served).
using System;

namespace Aspose.Words.Properties
{
    public class CustomDocumentProperties : DocumentPropertyCollection
    {
        public DocumentProperty Add(string name, string value) => Set(name, value);
        public DocumentProperty Add(string name, int value) => Set(name, value);
        public DocumentProperty Add(string name, double value) => Set(name, value);
        public DocumentProperty Add(string name, bool value) => Set(name, value);
        public DocumentProperty Add(string name, DateTime value) => Set(name, value);
    }
}

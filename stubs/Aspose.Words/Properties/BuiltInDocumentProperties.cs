// Stand-in for Aspose.Words.Properties.BuiltInDocumentProperties (paid library, not served).
using System;

namespace Aspose.Words.Properties
{
    public class BuiltInDocumentProperties : DocumentPropertyCollection
    {
        public string Title { get => (string)Get(nameof(Title)); set => Set(nameof(Title), value); }
        public string Subject { get => (string)Get(nameof(Subject)); set => Set(nameof(Subject), value); }
        public string Author { get => (string)Get(nameof(Author)); set => Set(nameof(Author), value); }
        public string Company { get => (string)Get(nameof(Company)); set => Set(nameof(Company), value); }
        public string Comments { get => (string)Get(nameof(Comments)); set => Set(nameof(Comments), value); }
        public string Keywords { get => (string)Get(nameof(Keywords)); set => Set(nameof(Keywords), value); }
        public DateTime CreatedTime { get => (DateTime?)Get(nameof(CreatedTime)) ?? DateTime.MinValue; set => Set(nameof(CreatedTime), value); }
    }
}

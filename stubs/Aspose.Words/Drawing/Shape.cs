// Stand-in for Aspose.Words.Drawing.Shape (paid library, not served): an image or text box in a paragraph. An image
// shape's text is empty; a text box holds paragraphs.
namespace Aspose.Words.Drawing
{
    public class Shape : CompositeNode
    {
        public Shape(DocumentBase doc, ShapeType shapeType) : base(doc) { ShapeType = shapeType; }

        public override NodeType NodeType => NodeType.Shape;
        public ShapeType ShapeType { get; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public WrapType WrapType { get; set; } = WrapType.Inline;
        public RelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public RelativeVerticalPosition RelativeVerticalPosition { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public ImageData ImageData { get; private set; } = new ImageData();
        public TextBox TextBox { get; private set; } = new TextBox();
        public Paragraph ParentParagraph => ParentNode as Paragraph;
        public Font Font { get; private set; } = new Font();
        public bool Filled { get; set; } = true;
        public System.Drawing.Color FillColor { get; set; } = System.Drawing.Color.White;
        public Stroke Stroke { get; private set; } = new Stroke();

        protected override void CloneFormats()
        {
            ImageData = ImageData.Copy();
            TextBox = TextBox.Copy();
            Font = Font.Copy();
            Stroke = Stroke.Copy();
        }

        public override bool Accept(DocumentVisitor visitor) => AcceptCore(visitor, visitor.VisitShapeStart(this), () => visitor.VisitShapeEnd(this));
    }
}

// Stand-in for Microsoft Word's application (Microsoft.Office.Interop.Word), a host program that is
// not rebuilt: the selection types into the text of one document held in memory.
namespace Microsoft.Office.Interop.Word
{
    public class ApplicationClass
    {
        private readonly Selection selection;

        public ApplicationClass()
        {
            selection = new Selection(new Document());
        }

        public Selection Selection
        {
            get { return selection; }
        }
    }

    public class Document
    {
        public string Text { get; internal set; }
    }

    public class Selection
    {
        private readonly Document document;

        internal Selection(Document document)
        {
            this.document = document;
        }

        public void TypeText(string Text)
        {
            document.Text += Text;
        }
    }
}

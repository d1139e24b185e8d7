using System.Drawing;

namespace App.Helpers
{
    /// <summary>An entry of the owner-drawn recipient and company lists: its text and pictures.</summary>
    public class ContactItem
    {
        public ContactItem(string text, Image image, Image selectedImage, string tag)
        {
            Text = text;
            Image = image;
            SelectedImage = selectedImage;
            Tag = tag;
        }

        public string Text { get; }
        public Image Image { get; }
        public Image SelectedImage { get; }
        public string Tag { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}

using Foundation;
using UIKit;

namespace SytaRio.iOS.Views
{
    /// <summary>
    /// Image view.
    /// </summary>
    [Register("ImageView")]
    public class ImageView : UIViewController
    {
        /// <summary>
        /// Bundle resource name passed to UIImage.FromBundle when the view loads.
        /// </summary>
        public string ImageName { get; set; }
        public int ImageIndex { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="imageIndex">Image index.</param>
        /// <param name="imageName">Image name.</param>
        public ImageView(int imageIndex, string imageName) : base("ImageView", null)
        {
            this.ImageIndex = imageIndex;
            this.ImageName = imageName;
        }

        /// <summary>
        /// View did load.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Perform any additional setup after loading the view, typically from a nib.
            this.ImageOutlet.Image = UIImage.FromBundle(this.ImageName);
            // Aspect fit shows the whole picture without distortion, letterboxing it when the
            // ratios differ.
            this.ImageOutlet.ContentMode = UIViewContentMode.ScaleAspectFit;
        }

        [Outlet]
        private UIImageView ImageOutlet { get; set; }

        /// <summary>
        /// Drops the outlet so the image view can be collected; after this, ViewDidLoad would fail
        /// on the missing outlet.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (this.ImageOutlet != null)
            {
                this.ImageOutlet.Dispose();
                this.ImageOutlet = null;
            }
        }
    }
}

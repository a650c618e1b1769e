/*
 * The project's resources. The clinic's logo cannot be had, so ChiroIntakeLogo.png beside this file
 * is a blank placeholder: a plain white 137 x 65 image, the size of the box RenderParagraph draws
 * the logo in.
 */
using System.Drawing;
namespace ChiroIntakeHelpers.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// The logo drawn at the top of the title block, loaded from the embedded image each time.
        /// </summary>
        internal static Image ChiroIntakeLogo
        {
            get
            {
                return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("ChiroIntakeHelpers.Properties.ChiroIntakeLogo.png"));
            }
        }
    }
}

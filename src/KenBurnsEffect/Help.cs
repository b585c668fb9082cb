/*
 * Shows a help window: on creation it sets the window icon and fills a text box with one long
 * fixed text about the zoom, pan and fade effect. This covers its keyboard and mouse shortcuts,
 * context menus, settings and the limits of the registered and un-registered versions. The window
 * itself reacts only to its OK button and the Escape key, and both close it. All the text is built
 * in the constructor, so it is fixed for the life of the window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KenBurnsEffect
{
	/// <summary>
	/// Interaction logic for Help.xaml
	/// </summary>
	public partial class Help : Window
	{
		/// <summary>
		/// The constructor does all the work of the window. It first builds the visual tree from
		/// the XAML, then sets the icon, then assigns the help text. After that, the window holds
		/// no further state. The text never changes while the window is open, so any change to the
		/// help content means editing the string literal below.
		/// </summary>
		public Help()
		{
			// This has to run before textBox1 is touched, because named XAML elements only exist
			// after InitializeComponent. Calling it later would leave textBox1 null when the text
			// is assigned.
			this.InitializeComponent();

			// Insert code required on object creation below this point.
			this.Icon = AppObjectsAndFunctions.AppPrimaryDefs.ICON;

			// The text is one concatenated literal that uses "\r\n" for line breaks, with doubled
			// "\r\n" giving blank lines between sections. A quoted passage is set off by escaped
			// quote marks on their own lines. The shortcuts described here (CTRL+W, CTRL+F,
			// CTRL+I, the opacity, border and clipboard keys) are not handled by this window,
			// which only reacts to Escape. The counts and limits in the text, such as 35 bundled
			// images, 94 filter variations, a 200-pixel size cap and 10 images, are literal words
			// and not read from any value, so they must be edited by hand to stay accurate.
			textBox1.Text = "Image Zoom, Pan, Fade In And Out - Help System\r\n\r\n"
				+ "On Wikipedia the following is written about the zoom and pan, fade in and out effects applied on images:\r\n"
				+ "\"\r\nThe Ken Burns effect is a type of panning and zooming effect used in film and video production from "
				+ "non-consecutive still images. The name derives from extensive use of the technique by American "
				+ "documentarian Ken Burns. This technique had also been used to produce animatics, "
				+ "simple animated mockups used to previsualize motion pictures, but Burns's name has become "
				+ "associated with the effect in much the same way as Alfred Hitchcock is associated with the dolly zoom.\r\n\r\n"
				+ "The feature enables a widely used technique of embedding still photographs in motion pictures, "
				+ "displayed with slow zooming and panning effects, and fading transitions between frames.\r\n"
				+ "\"\r\n\r\n"

				+ "This application applies the zoom, pan, fade in and out effects to images found on the canvas or images you can add from your hard drive.\r\n\r\n"

				+ "The following shortcuts are important for using the application:\r\n"
				+ "- when you press LEFT CTRL key + W key on an image in the canvas (so when you select the image and press this key combination), the Ken Burns effect is applied on all images in the canvas and this happens in the image container which was clicked last before pressing the LEFT CTRL key + W key.\r\n"
				+ "- pressing again the LEFT CTRL key + W key on an image container in which the Ken Burns effect is applied, it will make the effect stop and that image container will show the image it had initially.\r\n"

				+ "- when you press LEFT CTRL key + F key on an image in the canvas, the Ken Burns effect is applied only on the image of that image container however at the top right of the image container there will be an area on which you can drop either a set of individual images or entire folders containing images. Actually you can drop those images or folders with images on the entire area of the container in which the Ken Burns is active (if you have started the ken Burns effect with the CTRL + F shortcut). Once those images or folders with images have been dropped in that area, the Ken Burns effect is applied on all those images. Pressing again the LEFT CTRL key + F key on a container where the Ken Burns effect is active, will cause the effect to stop and the image container will show the initial image.\r\n"

				+ "- when you press LEFT CTRL key + I key on an image in the canvas, the Ken Burns effect is applied only on the image of that image container. Pressing again the LEFT CTRL key + I key on a container where the Ken Burns effect is active, will cause the effect to stop and the image container will show the initial image.\r\n\r\n"

				+ "Pressing any of these key combinations on an image container in which the Ken Burns effect is currently active will cause the effect to stop.\r\n\r\n"
				+ "To remember this easier:\r\n"
				+ "- if you press LEFT CTRL key + W then the Ken Burns effect is applied to all images in the canvas.\r\n"
				+ "- if you press LEFT CTRL key + F then the Ken Burns effect is applied only to the image found in the currently selected image container. However the this key combination also shows an area where you can drop other images or entire folders which contain images.\r\n"
				+ "- if you press LEFT CTRL key + I then the Ken Burns effect is applied only to the image found in the currently selected image container.\r\n"
				+ "- any of these key combinations can start or stop the Ken Burns effect for the currently selected container.\r\n\r\n"

				+ "You can use a third party Screen Recorder to record the Ken Burns effect created by the application.\r\n\r\n"

				+ "The application allows working with external images, specifically you can drag and drop the images on the canvas.\r\n\r\n"

				+ "There are 35 public domain images which are available in the application, notice the Select Image button at the top right.\r\n\r\n"
				
				+ "Using the application you can do the following:\r\n"
				+ "- apply the Ken Burns effect on your images (the trial version allows working with 35 predefined images which come bundled with the application).\r\n"
				+ "- drag and drop external images or entire folders containing images to apply the Ken Burns effect on them (paid version only).\r\n"
				+ "- paste external images from Clipboard (paid version only).\r\n"
				+ "- rotate, resize, duplicate, delete images from the canvas/working area. You can work with any number of images on the canvas by resizing, rotating, duplicating, deleting and changing the opacity of those images. This way you could create a final image from multiple individual images.\r\n\r\n"

				+ "For each image you can:\r\n"
				+ "- duplicate that image just by double clicking it.\r\n"
				+ "- resizing that image by pressing one of the CTRL keys and then grabbing the image with the mouse and dragging the mouse, as you drag the mouse, the size of the image will be updated based on the direction of where the mouse is moving.\r\n"
				+ "- rotating that image by pressing one of the SHIFT keys and then clicking the image. If you press the LEFT SHIFT key and click the image, the image will rotate to the left. Similarly, if you press the RIGHT SHIFT key and click the image, the image will rotate to the right.\r\n"
				+ "- filtering the image using several image filters. Notice the Quick Filters and Image Filters With Preview menu options when you right click the image.\r\n"
				+ "- change the opacity of the image by pressing LEFT CTRL key + A (lowers opacity of the selected image) or LEFT CTRL key + Q (increases opacity of the selected image)\r\n"
				+ "- moving the image using the: W, A, S, D key (before moving the image using these keys, you have to click on the image first, to select it)\r\n"
				+ "- deleting the image just by pressing the DEL button on your keyboard\r\n\r\n\r\n"
				+ "The Settings section (notice the top Change button)\r\n\r\n"
				+ "The settings are only available in the paid version of the application. Here are the available settings:\r\n"
				+ "- specify whether the top texts are loaded automatically when the application starts.\r\n"
				+ "- specify whether the initial images are loaded automatically when the application starts.\r\n\r\n"

				+ " \r\nRight Clicking On The Main Canvas\r\n\r\n"
				+ "This provides a context menu with the following options:\r\n"
				+ "1. New Image From Clipboard\r\n"
				+ "This creates a new movable image on the main canvas based on the image from the Clipboard.\r\n\r\n"
				+ "2. Create Image From Entire Canvas\r\n"
				+ "This creates a movable image from all images on the canvas.\r\n\r\n"
                + "3. Save All Images Currently On The Canvas \r\n"
                + "This saves all images on the canvas to a specified location/folder you can select. You can also specify under which format to save these images: BMP, PNG or JPG\r\n\r\n"
				+ "4. Help\r\n"
				+ "Shows this help window!\r\n\r\n"
                + "5. Delete All\r\n"
                + "Deletes all images on the canvas.\r\n\r\n"

				+ "\r\nImage Filters With Preview Window\r\n"
				+ "You can right click any image and select the 'Image Filters With Preview' option to filter the selected image using 94 filter variations. You can then click on any of those filtered images (filter variations) and the filtered image will be transferred to the initial image, the one on the canvas on which you right clicked initially.\r\n\r\n"
				+ "Each filter in the Image Filters With Preview window has a description attached to it, so that you know how that image was filtered. The filter description appears as you hover over the filtered image.\r\n\r\n"

				+ "Shortcuts:\r\n"
				+ "- Double clicking the image will duplicate it. \r\n"
				+ "- LEFT CTRL + Grab image and drag it. This will resize the image in the direction of where the mouse is moving.\r\n"
				+ "- RIGHT CTRL + Grab image and drag it. This will resize the image in the direction of where the mouse is moving.\r\n"
				+ "- LEFT SHIFT + Click the image. This will rotate the image to the left.\r\n"
				+ "- RIGHT SHIFT + Click the image. This will rotate the image to the right.\r\n"
				+ "- DEL key. This will delete the last selected image.\r\n"
				+ "- LEFT CTRL key + A (lowers opacity of the selected image).\r\n"
				+ "- LEFT CTRL key + Q (increases opacity of the selected image).\r\n"
				+ "- LEFT CTRL key + B key. This switches the visibility (shows or hides) the border of the selected image. If the image has its border shown and this key combination is called then the border will be hidden, similarly if the border is hidden and this key combination is called, then the border will be made visible.\r\n"
				+ "- LEFT CTRL key + LEFT SHIFT KEY + B key. This shows or hides the border of all image on the canvas depending on the current visibility of the border of each image.\r\n"
				+ "- LEFT CTRL key + ENTER key. This restores the initial/original width and height of the selected image. It is possible the selected image was resized and now you may want to see it at its original size.\r\n"
				+ "- RIGHT CTRL key + ENTER key. Restores the initial/original width and height of the selected image.\r\n"
				+ "- LEFT CTRL + V key. This pastes the image from the Clipboard into the canvas/working area by creating a new movable image based on the Clipboard image.\r\n"
				+ "- LEFT CTRL + C key. This copies the image from the selected movable image control into the Clipboard. You could then paste this into another tab to build up on that image.\r\n"
				+ "- LEFT CTRL + H key. This shows (if it is hidden) or hides (if it is shown) the top bar in the container where the Ken Burns effect is currently active/applied.\r\n"
				+ "- LEFT CTRL key + W key. This starts (or stops if pressed again) the Ken Burns in the last selected image container for all images in the canvas.\r\n"
				+ "- LEFT CTRL key + F key. This starts (or stops if pressed again) the Ken Burns in the last selected image container for the image of that container however this shortcut key also shows an area in that container, area in which you can drag other images or entire folders with images.\r\n"
				+ "- LEFT CTRL key + I key. This starts (or stops if pressed again) the Ken Burns in the last selected image container for the image of that container.\r\n\r\n"

				+ "The Zoom, Pan, Fade In And Out View\r\n\r\n"
				+ "Right after pressing any of the mentioned key combinations (CTRL + W, CTRL + F, CTRL + I), the effect is started in the image container.\r\n"
				+ "Right clicking the container while the Ken Burns effect is active, will show several options to modify the effect:\r\n"
				+ "1. Show/Hide Sliders - This option shows the sliders used to determine how the Ken Burns effect is rendered.\r\n"
				+ "2. Set Default Values For Sliders - This sets the default values for the sliders.\r\n"
				+ "3. Randomize Order Of Images - This randomizes the order of the images so that the Ken Burns effect is applied on those images in a different order.\r\n"
				+ "4. Show/Hide Top Bar - This shows or hides the top bar of the container\r\n\r\n\r\n"

				+ "Registered versus un-Registered (for the paid version)\r\n\r\n"
				+ "In the registered version of the application you can do the following:\r\n"
				+ "- the movable images can have any width and height you want\r\n"
				+ "- you can rotate the images the full 360 degrees\r\n"
				+ "- you can add any number of images to the canvas\r\n"
				+ "- you can drop external images on the canvas\r\n"
				+ "- you can create images from the Clipboard\r\n"

				+ "\r\nIn the un-registered version of the application:\r\n"
				+ "- an image can have a width of up to 200 pixels\r\n"
				+ "- an image can have a height of up to 200 pixels\r\n"
				+ "- an image cannot be rotated over a certain level\r\n"
				+ "- you can add up to 10 final images on the canvas/working area\r\n"
				+ "- no external images can be dropped on the canvas\r\n"
				+ "- no image can be created from the Clipboard\r\n\r\n"

				+ "The product website is here:\r\n"
				+ "https://www.imageapps.example/products_imagezoompanfadeinandout.php\r\n";
		}

		/// <summary>
		/// The OK button closes the window the same way Escape does, so both ways out behave the
		/// same.
		/// </summary>
		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			// Once a WPF window is closed it can't be shown again, so showing help a second time
			// needs a new Help instance.
			this.Close();
		}

		/// <summary>
		/// Runs when a key is released, not when it is pressed. Holding Escape down therefore only
		/// closes the window once the key comes back up. Every other key passes through without
		/// effect, and the event is not marked handled.
		/// </summary>
		private void Window_KeyUp(object sender, KeyEventArgs e)
		{
			// Only Escape is checked. Modifier state is ignored, so Escape with CTRL or SHIFT held
			// also closes the window.
			if (e.Key == Key.Escape)
			{
				// This is the same close path as the OK button.
				this.Close();
			}
		}
	}
}

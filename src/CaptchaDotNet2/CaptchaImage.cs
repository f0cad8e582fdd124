namespace CaptchaDotNet2
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Drawing2D;
	using CaptchaDotNet2.Security.Cryptography;

 		/// <summary>
	/// Class used to create an image with a text overlaid
	/// </summary>
	public class CaptchaImage
	{
        private string text;
        private Color bc;
        private int width;
        private int height;
        private Bitmap image;
        public string Text
        {
            get{return this.text;}
        }
        public Color BackgroundColor
        {
         get{return bc;}
        }

        public Bitmap Image{get{return image;}}
        public int Width{get{return width;}}
        public int Height{get{return height;}}
        /// <summary>
        /// RNG.Next(fonts.Length - 1) returns 0..Length-1 inclusive, so any of these four families
        /// can be chosen.
        /// </summary>
        private FontFamily[] fonts = {new FontFamily("Times New Roman"),new FontFamily("Georgia"), new FontFamily("Arial"),new FontFamily("Comic Sans MS")};
        /// <summary>
        /// Initalizes a captcha image
        /// </summary>
        /// <param name="text">Text to be overlaid</param>
        /// <param name="bc">Background color</param>
        /// <param name="width">Width of the image</param>
        /// <param name="height">Height of the image</param>
        public CaptchaImage(string text, Color bc, int width, int height)
        {
          this.text = text;
          this.bc = bc;
          this.width = width;
          this.height = height;
          // The image is drawn in the constructor, so Image is set once construction succeeds.
          this.GenerateImage();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CaptchaImage()
        {
         // Passes false so that the managed Bitmap is not touched during finalization.
         this.Dispose(false);
        }
        /// <summary>
        /// Releases any resources by the captcha image
        /// </summary>
        public void Dispose()
        {
            // The explicit path releases the bitmap itself, so the finalizer has nothing left to
            // do.
            GC.SuppressFinalize(this);
            this.Dispose(true);
        }
        /// <summary>
        /// Called when the CAPTCHA is being disposed
        /// </summary>
        /// <param name="disposing">Boolean value indicating whether the class is being explicitly disposed, as opposed to being finalized.</param>
        protected virtual void Dispose(bool disposing)
        {
         if (disposing)
          this.image.Dispose();
        }
        private void GenerateImage()
        {
            Random rand = new Random();

            //choose a random hatch style
            HatchStyle[]  hatchStyles = {HatchStyle.BackwardDiagonal,HatchStyle.Cross,HatchStyle.DashedDownwardDiagonal,HatchStyle.DashedHorizontal,
								           HatchStyle.DashedUpwardDiagonal,HatchStyle.DashedVertical,HatchStyle.DiagonalBrick,HatchStyle.DiagonalCross,HatchStyle.Divot,
                                           HatchStyle.DottedDiamond,HatchStyle.DottedGrid,HatchStyle.ForwardDiagonal, HatchStyle.Horizontal,HatchStyle.HorizontalBrick,
                                           HatchStyle.LargeCheckerBoard,HatchStyle.LargeConfetti,HatchStyle.Cross,HatchStyle.LightDownwardDiagonal,HatchStyle.LightHorizontal};
            // Random.Next(100, 255) excludes its upper bound, so each channel of the hatch
            // foreground is 100..254.
            HatchBrush hatchBrush = new HatchBrush(hatchStyles[rand.Next(hatchStyles.Length-3)], Color.FromArgb(rand.Next(100, 255), rand.Next(100, 255),  rand.Next(100, 255)), Color.White);
            
             //create a new 32bpp ARGB bitmap image
            Bitmap img = new Bitmap(this.width,this.height,PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(img);

            Rectangle rect = new Rectangle(0, 0, this.width, this.height);
            
            g.SmoothingMode = SmoothingMode.AntiAlias;
            

            g.FillRectangle(hatchBrush, rect);

            //Compute font size to be 2 times our width divided by the text's length
            int fontSize = (this.width*2) / text.Length;

            //Select a random font family
            FontFamily fmFamily = fonts[RNG.Next(fonts.Length - 1)];
            Font f = new Font(fmFamily, fontSize);

            SizeF textSize = new SizeF(0,0);
            SizeF imageSize = new SizeF(this.width,this.height);

            //Keep chopping away at the font size until the text fits our image dimensions
            while(fontSize > 2 && ((textSize = g.MeasureString(this.text,f)).Width > imageSize.Width || textSize.Height > imageSize.Height))
            {
                // Each replaced font is disposed so that only the final one is left for the
                // cleanup at the end.
                f.Dispose();
                f = new Font(fmFamily, fontSize = (fontSize - 2));
            }

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            GraphicsPath gp = new GraphicsPath();
            // Uses the final size of the shrunk font and centres the text in the full rectangle
            // through sf.
            gp.AddString(this.text, f.FontFamily, (int)f.Style, f.Size, rect, sf);

            // ensure that most texts are readable by keeping the text color away from the background color
            int hatch_color = this.bc.R;      
            int R = RNG.Next(255);
            int G = RNG.Next(255);
            int B = RNG.Next(255);
            // Any R within 20 of the background red is redrawn. With bc.R = 128, the values
            // 108..148 are rejected. RNG.Next(255) is inclusive, so R is 0..255.
            while((R >= hatch_color && R - 20 <= hatch_color) || (R < hatch_color && R + 20 >= hatch_color))  // too close to the background
                 R = RNG.Next(0,255);                          // get another color
  
            SolidBrush fgBrush = new SolidBrush(Color.FromArgb(R,G,B));
            
            g.FillPath(fgBrush, gp);
            
            //randomize damping factor
            double damping =  RNG.Next(  5, 20) * (RNG.Next(10)==1 ? 1 : -1);

            // Pixels are read from an untouched copy, so every output pixel samples the
            // undistorted drawing and never an already shifted one.
            using( Bitmap newImage = (Bitmap) img.Clone() )
             {
	               for (int i = 0; i < height; i++)
	               {
		                for (int j = 0; j < width; j++)
		                {		
			                // The horizontal shift repeats every 168 rows (sin of π·i/84), and the
			                // vertical shift every 88 columns.
			                int jj = (int)( j + damping * Math.Sin(Math.PI * i / 84.0));
			                int ii = (int)( i + damping * Math.Cos(Math.PI * j / 44.0));
			                // Source coordinates that fall outside the bitmap are clamped to 0 so
			                // that GetPixel stays in range.
			                if (jj < 0 || jj >= width) jj = 0;
			                if (ii < 0 || ii >= height)	ii = 0;			
                                     img.SetPixel(j, i, newImage.GetPixel(jj,ii));		
		                }
	                }
              }
             f.Dispose();
             gp.Dispose();
             sf.Dispose();
             fgBrush.Dispose();
             hatchBrush.Dispose();
             g.Dispose();
             // The bitmap stays owned by this instance and is released by Dispose().
             this.image = img;
        }
	}
}

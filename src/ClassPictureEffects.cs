using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace PasswordDB
{
    /// <summary>
    /// This is a version of the ClassPicture class with ddaded effect capabilities
    /// </summary>
    public class ClassPictureEffects : ClassPicture
    {
        /// <summary>
        /// Represents the picture effect valid for the ClassPictureEffects
        /// </summary>
        public enum ColorFilter
        {
            /// <summary>Gray scale</summary>
            Grayscale = 0,
            /// <summary>Sepia</summary>
            Sepia = 1,
            /// <summary>Blue Sepia</summary>
            SepiaBlue = 2,
            /// <summary>Green Sepia</summary>
            SepiaGreen = 3,
            /// <summary>Red Sepia</summary>
            SepiaRed = 4,
            /// <summary>Pink Sepia</summary>
            SepiaPink = 5,
            /// <summary>Inverted colors</summary>
            Invert = 6,
        }

        /// <summary>
        /// Default ASCII characters for ToAscii():
        /// </summary>
        public static string CPCE_ASCII_CHARARCTERS_DEF = "@#8&o:*. ";
        public static string CPCE_ASCII_LINEFEED = "\r\n";
        /// <summary>
        /// Default extension for ASCII
        /// </summary>
        public static string CPCE_EXTENSION_ASCII = ".txt";

        /// <summary>
        /// String containing the ASCII characters
        /// </summary>
        protected string m_sASCIICharacters;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClassPictureEffects()
        {
            // Defaults are set before any image is loaded, so the ASCII character set is valid for
            // every constructor.
            InitClassPictureEffects();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sFileName">Image to load</param>
        public ClassPictureEffects(string sFileName)
        {
            // Initialisation must come first, so that a later load does not have its state reset.
            InitClassPictureEffects();
            LoadFromFile(sFileName);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tImage">Image to store in class</param>
        public ClassPictureEffects(Image tImage)
        {
            InitClassPictureEffects();
            SetImage(tImage);
        }


        /// <summary>
        /// Initialization method for the class:
        /// </summary>
        protected void InitClassPictureEffects()
        {
            //Ejecutar código común:
            InitClassPicture();

            //Inicializar propiedades:
            m_sASCIICharacters = CPCE_ASCII_CHARARCTERS_DEF;
        }


        /// <summary>
        /// Get the ASCII charaters used by ToAscii conversions
        /// </summary>
        /// <returns>String containing the ascii characters</returns>
        public string GetASCIICharacters()
        {
            return m_sASCIICharacters;
        }

        /// <summary>
        /// Set the ASCII charaters used by ToAscii conversions
        /// </summary>
        /// <param name="sASCIICharacters">String containing the ascii characters</param>
        public void SetASCIICharacters(string sASCIICharacters)
        {
            m_sASCIICharacters = sASCIICharacters;
        }


        /// <summary>
        /// Save the image to a new file. Calls the base class'SaveToFile, but if the extension
        /// is .ASCII, it calls SaveAsASCII
        /// </summary>
        /// <param name="sFileName">File name to save the image</param>
        /// <returns>False if there has been an error, true otherwise</returns>
        public new bool SaveToFile(string sFileName)
        {
            // The extension test picks the ASCII text writer over the base image save. Since this
            // method hides the base one with new, a call made through a ClassPicture reference
            // never reaches this check.
            if (IsASCIIExtension(sFileName))
            {
                return SaveAsASCII(sFileName);
            }
            else
            {
                return base.SaveToFile(sFileName);
            }
        }

        /// <summary>
        /// Rotates the stored picture by any angle; 90, 180 and 270 will call RotateFlip instead
        /// </summary>
        /// <param name="fAngle">Angle to rotate the image to</param>
        /// <returns>False if there has been an error, true otherwise</returns>
        public bool RotateByAngle(float fAngle)
        {
            try
            {
                if (m_tImage == null)
                {
                    return false;
                }

                //Si el ángulo es cualquiera de los especiales, hacemos la rotación con RotateFlip:
                if (fAngle == 90)
                {
                    return RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
                else if (fAngle == 180)
                {
                    return RotateFlip(RotateFlipType.Rotate180FlipNone);
                }
                else if (fAngle == 270)
                {
                    return RotateFlip(RotateFlipType.Rotate270FlipNone);
                }

                //Matriz con la rotación:
                System.Drawing.Drawing2D.Matrix tRotateMatrix = new System.Drawing.Drawing2D.Matrix();
                tRotateMatrix.Rotate(fAngle);

                //Obtener los límites con la rotación:

                //Los cuatro puntos a transformar:
                PointF[] taPoints = 
                {
                    new PointF(0, 0),
                    new PointF(m_tImage.Width, 0),
                    new PointF(m_tImage.Width, m_tImage.Height),
                    new PointF(0, m_tImage.Height)
                };

                //Transformar los puntos:
                tRotateMatrix.TransformPoints(taPoints);

                //Obtener los límites máximos al rotar la imagen:
                float fXmin, fXmax, fYmin, fYmax;
                // The four transformed corners bound the rotated picture; for a 100x50 image at 45
                // degrees both spans are about 106.07, so the new bitmap is 106x106.
                RotateByAngle_GetPointBounds(taPoints, out fXmin, out fXmax, out fYmin, out fYmax);

                //Estirar (o encoger) la imagen para comprimir la información y dejarla del tamaño correcto:
                int iStretchWidth = (int)Math.Round(fXmax - fXmin);
                int iStretchHeight = (int)Math.Round(fYmax - fYmin);

                Bitmap tBitmap = new Bitmap(iStretchWidth, iStretchHeight);

                //Matriz de rotación y traslación:
                System.Drawing.Drawing2D.Matrix tMatrix = new System.Drawing.Drawing2D.Matrix();
                // Rotation is about the centre of the new bitmap, so a picture drawn centred there
                // turns in place and stays inside the enlarged canvas.
                tMatrix.RotateAt(fAngle, new PointF(iStretchWidth / 2.0f, iStretchHeight / 2.0f));

                //Trasladar (y rotar) la imagen a un bitmap nuevo del tamaño necesario para que quepa la imagen rotada:
                using (Graphics tGraphics = Graphics.FromImage(tBitmap))
                {
                    tGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                    // Corners uncovered by the rotated picture keep the background colour.
                    tGraphics.Clear(m_tBackgroundColor);
                    tGraphics.Transform = tMatrix;
                    // Centring offsets in the new bitmap; for the 100x50 picture in a 106x106
                    // canvas they are 3 and 28, with integer division dropping any odd pixel.
                    int iOffsetX = (iStretchWidth - m_tImage.Width) / 2;
                    int iOffsetY = (iStretchHeight - m_tImage.Height) / 2;
                    tGraphics.DrawImage(m_tImage, iOffsetX, iOffsetY);

                    tGraphics.Dispose();
                }

                // The stored image is replaced only after drawing succeeds; on any exception the
                // old image stays and false is returned.
                m_tImage = tBitmap;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the bounds of the given points
        /// </summary>
        /// <param name="taPoints">Array of four points containing the cordinates of the image after being rotated</param>
        /// <param name="fXmin">Output of minimum X</param>
        /// <param name="fXmax">Output of maximum X</param>
        /// <param name="fYmin">Output of minimum Y</param>
        /// <param name="fYmax">Output of maximum Y</param>
        private void RotateByAngle_GetPointBounds(PointF[] taPoints, out float fXmin, out float fXmax, out float fYmin, out float fYmax)
        {
            //Obtener los límites con la rotación:
            fXmin = taPoints[0].X;
            fXmax = fXmin;
            fYmin = taPoints[0].Y;
            fYmax = fYmin;
            foreach (PointF tPoint in taPoints)
            {
                if (fXmin > tPoint.X)
                {
                    fXmin = tPoint.X;
                }

                if (fXmax < tPoint.X)
                {
                    fXmax = tPoint.X;
                }

                if (fYmin > tPoint.Y)
                {
                    fYmin = tPoint.Y;
                }

                if (fYmax < tPoint.Y)
                {
                    fYmax = tPoint.Y;
                }
            }
        }


        /// <summary>
        /// Applies a color filter to the image
        /// </summary>
        /// <param name="tFilter">Filter type</param>
        /// <returns>False if there has been an error, true otherwise</returns>
        public bool ApplyColorFilter(ColorFilter tFilter)
        {
            ColorMatrix tColorMatrix;
            if (tFilter == ColorFilter.Sepia)
            {
                tColorMatrix = GetSepiaColorMatrix();
            }
            else if (tFilter == ColorFilter.SepiaBlue)
            {
                tColorMatrix = GetSepiaColoredColorMatrix(false, false, true);
            }
            else if (tFilter == ColorFilter.SepiaGreen)
            {
                tColorMatrix = GetSepiaColoredColorMatrix(false, true, false);
            }
            else if (tFilter == ColorFilter.SepiaRed)
            {
                tColorMatrix = GetSepiaColoredColorMatrix(true, false, false);
            }
            else if (tFilter == ColorFilter.SepiaPink)
            {
                tColorMatrix = GetSepiaColoredColorMatrix(true, false, true);
            }
            else if (tFilter == ColorFilter.Invert)
            {
                tColorMatrix = GetInvertColorMatrix();
            }
            else
            {
                //Gray scale as default:
                tColorMatrix = GetGrayscaleColorMatrix();
            }

            return ApplyColorMatrix(tColorMatrix);
        }


        /// <summary>
        /// Applies a brightness filter to the image
        /// </summary>
        /// <param name="fBrightness">Brightness factor, ranges from -100 to 100</param>
        /// <returns>False if there has been an error, true otherwise</returns>
        public bool ApplyBrightness(float fBrightness)
        {
            //Revisar factor de brillo:
            if (fBrightness > 100.0f || fBrightness < -100.0f)
            {
                // Values outside -100..100 become 0, meaning no change, and do not fail.
                fBrightness = 0;
            }

            //Ajustar factor de brillo entre -1 y 1: 
            if (fBrightness != 0)
            {
                // The percentage becomes a 0..1 colour-matrix offset; 50 becomes 0.5.
                fBrightness /= 100;
            }

            ColorMatrix tColorMatrix = GetBrightnessMatrix(fBrightness);
            return ApplyColorMatrix(tColorMatrix);
        }

        /// <summary>
        /// Applies a contrast filter to the image
        /// </summary>
        /// <param name="fContrast">Scale factor: A number from 0 to 100 indicating scale-percentage</param>
        /// <returns>False if there has been an error, true otherwise</returns>
        public unsafe bool ApplyContrast(float fContrast)
        {
            try
            {
                //Table with contrast values:
                byte[] taTable = new byte[256];
                const int PIXEL_BYTES = 4;

                double dCalculation = 0.0f;
                // The percentage becomes a squared factor; 50 gives 1.5 squared = 2.25, 0 gives 1
                // and -100 gives 0, which maps every level to mid-grey.
                double dContrast = (100.0 + fContrast) / 100.0;
                dContrast *= dContrast;

                //Image without va alue:
                if (m_tImage == null)
                {
                    return false;
                }

                //Obtain image as a Bitmap:
                Bitmap tBitmap = new Bitmap(m_tImage);

                //Lock bitmap to a BitmapData:
                BitmapData tBitmapData = tBitmap.LockBits(new Rectangle(0, 0, tBitmap.Width, tBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                //Get the contrast values:
                for (int i = 0; i < 256; i++)
                {
                    // Each level is centred on 0.5, scaled and moved back. With factor 2.25, level
                    // 64 gives about -15 and clamps to 0, and level 200 gives about 291 and clamps
                    // to 255.
                    dCalculation = i;
                    dCalculation /= 255.0;
                    dCalculation -= 0.5;
                    dCalculation *= dContrast;
                    dCalculation += 0.5;
                    dCalculation *= 255;
                    if (dCalculation < 0) dCalculation = 0;
                    if (dCalculation > 255) dCalculation = 255;
                    taTable[i] = (byte)dCalculation;
                }

                for (int y = 0; y < tBitmapData.Height; ++y)
                {
                    //Calcular posición de la línea a partir del puntero inicial:
                    byte* pPixelLine = (byte*)(void*)tBitmapData.Scan0 + (y * tBitmapData.Stride);

                    for (int x = 0; x < tBitmapData.Width; ++x)
                    {
                        // In Format32bppArgb memory the bytes of a pixel are blue, green, red,
                        // alpha; only the first three go through the table, so alpha is kept.
                        pPixelLine[(x * PIXEL_BYTES)] = taTable[pPixelLine[(x * PIXEL_BYTES)]];
                        pPixelLine[(x * PIXEL_BYTES) + 1] = taTable[pPixelLine[(x * PIXEL_BYTES) + 1]];
                        pPixelLine[(x * PIXEL_BYTES) + 2] = taTable[pPixelLine[(x * PIXEL_BYTES) + 2]];
                    }
                }

                //Unlock the bitmap data:
                tBitmap.UnlockBits(tBitmapData);

                m_tImage = tBitmap;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Applies a solarize filter to the image
        /// </summary>
        /// <returns>False if there has been an error, true otherwise</returns>
        public unsafe bool ApplySolarize()
        {
            try
            {
                //Solarize effect:
                const int PIXEL_BYTES = 4;

                //Image without va alue:
                if (m_tImage == null)
                {
                    return false;
                }

                //Obtain image as a Bitmap:
                Bitmap tBitmap = new Bitmap(m_tImage);

                //Lock bitmap to a BitmapData:
                BitmapData tBitmapData = tBitmap.LockBits(new Rectangle(0, 0, tBitmap.Width, tBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);


                for (int y = 0; y < tBitmapData.Height; ++y)
                {
                    //Calcular posición de la línea a partir del puntero inicial:
                    byte* pPixelLine = (byte*)(void*)tBitmapData.Scan0 + (y * tBitmapData.Stride);

                    for (int x = 0; x < tBitmapData.Width; ++x)
                    {
                        //Invertir si el valor es menor que 128:
                        if (pPixelLine[(x * PIXEL_BYTES)] < 128)
                        {
                            pPixelLine[(x * PIXEL_BYTES)] = (byte)(255 - pPixelLine[(x * PIXEL_BYTES)]);
                        }
                        if (pPixelLine[(x * PIXEL_BYTES) + 1] < 128)
                        {
                            pPixelLine[(x * PIXEL_BYTES) + 1] = (byte)(255 - pPixelLine[(x * PIXEL_BYTES) + 1]);
                        }
                        if (pPixelLine[(x * PIXEL_BYTES) + 2] < 128)
                        {
                            pPixelLine[(x * PIXEL_BYTES) + 2] = (byte)(255 - pPixelLine[(x * PIXEL_BYTES) + 2]);
                        }
                    }
                }

                //Unlock the bitmap data:
                tBitmap.UnlockBits(tBitmapData);

                m_tImage = tBitmap;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Applies an emboss filter to the image
        /// </summary>
        /// <returns>False if there has been an error, true otherwise</returns>
        public unsafe bool ApplyEmboss()
        {
            try
            {
                //Emboss effect:
                const int PIXEL_BYTES = 4;

                //Image without va alue:
                if (m_tImage == null)
                {
                    return false;
                }

                //Obtain image as a Bitmap:
                Bitmap tBitmap = new Bitmap(m_tImage);

                //Lock bitmap to a BitmapData:
                BitmapData tBitmapData = tBitmap.LockBits(new Rectangle(0, 0, tBitmap.Width, tBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                // The last row and the last column have no lower-right neighbour and are left as
                // they are.
                for (int y1 = 0; y1 < (tBitmapData.Height - 1); ++y1)
                {
                    //Calcular posición de la línea a partir del puntero inicial:
                    byte* pPixelLine1 = (byte*)(void*)tBitmapData.Scan0 + (y1 * tBitmapData.Stride);
                    byte* pPixelLine2 = (byte*)(void*)tBitmapData.Scan0 + ((y1 + 1) * tBitmapData.Stride);

                    for (int x = 0; x < tBitmapData.Width - 1; ++x)
                    {
                        // Each channel becomes its difference from the pixel one down and one
                        // right, shifted by 128, so equal neighbours give mid-grey. The work is in
                        // place, top to bottom, so the row below is still unchanged when it is
                        // read.
                        pPixelLine1[(x * PIXEL_BYTES)] = ((byte)Math.Max(Math.Min(pPixelLine1[(x * PIXEL_BYTES)] - pPixelLine2[((x + 1) * PIXEL_BYTES)] + 128, 255), 0));
                        pPixelLine1[(x * PIXEL_BYTES) + 1] = ((byte)Math.Max(Math.Min(pPixelLine1[(x * PIXEL_BYTES) + 1] - pPixelLine2[((x + 1) * PIXEL_BYTES) + 1] + 128, 255), 0));
                        pPixelLine1[(x * PIXEL_BYTES) + 2] = ((byte)Math.Max(Math.Min(pPixelLine1[(x * PIXEL_BYTES) + 2] - pPixelLine2[((x + 1) * PIXEL_BYTES) + 2] + 128, 255), 0));
                    }
                }

                //Unlock the bitmap data:
                tBitmap.UnlockBits(tBitmapData);

                m_tImage = tBitmap;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Applies an RGB shift filter to the image
        /// </summary>
        /// <returns>False if there has been an error, true otherwise</returns>
        public unsafe bool ApplyRGBShift()
        {
            try
            {
                //RGB shift effect:
                const int PIXEL_BYTES = 4;

                //Image without va alue:
                if (m_tImage == null)
                {
                    return false;
                }

                //Obtain image as a Bitmap:
                Bitmap tBitmap = new Bitmap(m_tImage);

                //Lock bitmap to a BitmapData:
                BitmapData tBitmapData = tBitmap.LockBits(new Rectangle(0, 0, tBitmap.Width, tBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                byte btTemp;
                for (int y = 0; y < tBitmapData.Height; ++y)
                {
                    //Calcular posición de la línea a partir del puntero inicial:
                    byte* pPixelLine = (byte*)(void*)tBitmapData.Scan0 + (y * tBitmapData.Stride);

                    for (int x = 0; x < tBitmapData.Width; ++x)
                    {
                        //Cambio de componentes:
                        btTemp = pPixelLine[(x * PIXEL_BYTES) + 2];
                        pPixelLine[(x * PIXEL_BYTES) + 2] = pPixelLine[(x * PIXEL_BYTES) + 1];
                        pPixelLine[(x * PIXEL_BYTES) + 1] = pPixelLine[(x * PIXEL_BYTES)];
                        pPixelLine[(x * PIXEL_BYTES)] = btTemp;
                    }
                }

                //Unlock the bitmap data:
                tBitmap.UnlockBits(tBitmapData);

                m_tImage = tBitmap;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Applies a color scaling to the image
        /// </summary>
        /// <param name="fRed">Red factor; ranges from -100 to 100</param>
        /// <param name="fGreen">Green factor; ranges from -100 to 100</param>
        /// <param name="fBlue">Blue factor; ranges from -100 to 100</param>
        /// <returns>False if there has been an error, true otherwise</returns>
        public bool ApplyScaleColors(float fRed, float fGreen, float fBlue)
        {
            //Revisar factor de rojo:
            if (fRed > 100.0f || fRed < -100.0f)
            {
                // Out-of-range factors become 0 and have no effect on that channel; the others
                // still apply.
                fRed = 0;
            }

            //Ajustar factor de rojo entre -1 y 1: 
            if (fRed != 0)
            {
                fRed /= 100;
            }


            //Revisar factor de verde:
            if (fGreen > 100.0f || fGreen < -100.0f)
            {
                fGreen = 0;
            }

            //Ajustar factor de verde entre -1 y 1: 
            if (fGreen != 0)
            {
                fGreen /= 100;
            }


            //Revisar factor de azul:
            if (fBlue > 100.0f || fBlue < -100.0f)
            {
                fBlue = 0;
            }

            //Ajustar factor de azul entre -1 y 1: 
            if (fBlue != 0)
            {
                fBlue /= 100;
            }

            ColorMatrix tColorMatrix = GetScaleColorsMatrix(fRed, fGreen, fBlue);
            return ApplyColorMatrix(tColorMatrix);
        }


        /// <summary>
        /// Applies a random color filter to the image
        /// </summary>
        /// <param name="bGrayscale">True if image must be randomized in grayscale, false otherwise</param>
        /// <param name="bUseRed">True if the random value is combined with the existing red component, false if it replaces it</param>
        /// <param name="bUseGreen">True if the random value is combined with the existing green component, false if it replaces it</param>
        /// <param name="bUseBlue">True if the random value is combined with the existing blue component, false if it replaces it</param>
        /// <param name="bDoRed">True if filter affects the red component</param>
        /// <param name="bDoGreen">True if filter affects the green component</param>
        /// <param name="bDoBlue">True if filter affects the blue component</param>
        /// <param name="iMinVal">Random color low limit, ranges from 0 to 255</param>
        /// <param name="iMaxVal">Random color high limit, ranges from 0 to 255</param>
        /// <returns>False if there has been an error, true otherwise</returns>
        public unsafe bool ApplyRandom(bool bGrayscale = false, bool bUseRed = true, bool bUseGreen = true, bool bUseBlue = true, bool bDoRed = true, bool bDoGreen = true, bool bDoBlue = true, int iMinVal = 0, int iMaxVal = 255)
        {
            try
            {
                const int PIXEL_BYTES = 4;
                Random tRandomizer = new Random();

                //Image without value, exit:
                if (m_tImage == null)
                {
                    return false;
                }

                //Obtain image as a Bitmap:
                Bitmap tBitmap = new Bitmap(m_tImage);

                //Lock bitmap to a BitmapData:
                BitmapData tBitmapData = tBitmap.LockBits(new Rectangle(0, 0, tBitmap.Width, tBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);


                // Byte offset 0 is blue, 1 green and 2 red, which is why blue is handled first.
                byte btRandom;
                // The last row and the last column are not visited and keep their colours.
                for (int y = 0; y < (tBitmapData.Height - 1); ++y)
                {

                    byte* pPixelLine = (byte*)(void*)tBitmapData.Scan0 + (y * tBitmapData.Stride);

                    for (int x = 0; x < tBitmapData.Width - 1; ++x)
                    {
                        if (bGrayscale)
                        {
                            // Random.Next(n) returns 0 to n-1, so iMaxVal itself is never
                            // produced; with the defaults the values run from 0 to 254. A maximum
                            // below the minimum throws, and the method then returns false.
                            btRandom = ((byte)(iMinVal + tRandomizer.Next(iMaxVal - iMinVal)));
                            pPixelLine[(x * PIXEL_BYTES)] = btRandom;
                            pPixelLine[(x * PIXEL_BYTES) + 1] = btRandom;
                            pPixelLine[(x * PIXEL_BYTES) + 2] = btRandom;
                        }
                        else
                        {
                            if (bDoBlue)
                            {
                                btRandom = ((byte)(iMinVal + tRandomizer.Next(iMaxVal - iMinVal)));
                                if (bUseBlue)
                                {
                                    // Combining is a bitwise AND, so it can only clear bits; the
                                    // channel never gets brighter than before.
                                    pPixelLine[(x * PIXEL_BYTES)] &= btRandom;
                                }
                                else
                                {
                                    pPixelLine[(x * PIXEL_BYTES)] = btRandom;
                                }
                            }
                            if (bDoGreen)
                            {
                                btRandom = ((byte)(iMinVal + tRandomizer.Next(iMaxVal - iMinVal)));
                                if (bUseGreen)
                                {
                                    pPixelLine[(x * PIXEL_BYTES) + 1] &= btRandom;
                                }
                                else
                                {
                                    pPixelLine[(x * PIXEL_BYTES) + 1] = btRandom;
                                }
                            }
                            if (bDoRed)
                            {
                                btRandom = ((byte)(iMinVal + tRandomizer.Next(iMaxVal - iMinVal)));
                                if (bUseRed)
                                {
                                    pPixelLine[(x * PIXEL_BYTES) + 2] &= btRandom;
                                }
                                else
                                {
                                    pPixelLine[(x * PIXEL_BYTES) + 2] = btRandom;
                                }
                            }
                        }
                    }
                }

                //Unlock the bitmap data:
                tBitmap.UnlockBits(tBitmapData);

                m_tImage = tBitmap;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Applies a smoothing filter to the image
        /// </summary>
        /// <returns>False if there has been an error, true otherwise</returns>
        public unsafe bool ApplySmoothing()
        {
            try
            {
                const int PIXEL_BYTES = 4;

                //Image without value, exit:
                if (m_tImage == null)
                {
                    return false;
                }

                //Obtain image as a Bitmap:
                Bitmap tBitmap = new Bitmap(m_tImage);

                //Lock bitmap to a BitmapData:
                BitmapData tBitmapData = tBitmap.LockBits(new Rectangle(0, 0, tBitmap.Width, tBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                int iBlue, iGreen, iRed;
                // The one-pixel border is skipped so that all nine neighbours exist.
                for (int y = 1; y < (tBitmapData.Height - 1); ++y)
                {
                    byte* pPixelLinePrev = (byte*)(void*)tBitmapData.Scan0 + ((y - 1) * tBitmapData.Stride);
                    byte* pPixelLine = (byte*)(void*)tBitmapData.Scan0 + (y * tBitmapData.Stride);
                    byte* pPixelLineNext = (byte*)(void*)tBitmapData.Scan0 + ((y + 1) * tBitmapData.Stride);

                    for (int x = 1; x < (tBitmapData.Width - 1); ++x)
                    {
                        //Filtro:
                        iRed = pPixelLinePrev[((x - 1) * PIXEL_BYTES)] + pPixelLinePrev[(x * PIXEL_BYTES)] + pPixelLinePrev[((x + 1) * PIXEL_BYTES)] +
                            pPixelLine[((x - 1) * PIXEL_BYTES)] + pPixelLine[(x * PIXEL_BYTES)] + pPixelLine[((x + 1) * PIXEL_BYTES)] +
                            pPixelLineNext[((x - 1) * PIXEL_BYTES)] + pPixelLineNext[(x * PIXEL_BYTES)] + pPixelLineNext[((x + 1) * PIXEL_BYTES)];
                        iGreen = pPixelLinePrev[((x - 1) * PIXEL_BYTES) + 1] + pPixelLinePrev[(x * PIXEL_BYTES) + 1] + pPixelLinePrev[((x + 1) * PIXEL_BYTES) + 1] +
                            pPixelLine[((x - 1) * PIXEL_BYTES) + 1] + pPixelLine[(x * PIXEL_BYTES) + 1] + pPixelLine[((x + 1) * PIXEL_BYTES) + 1] +
                            pPixelLineNext[((x - 1) * PIXEL_BYTES) + 1] + pPixelLineNext[(x * PIXEL_BYTES) + 1] + pPixelLineNext[((x + 1) * PIXEL_BYTES) + 1];
                        iBlue = pPixelLinePrev[((x - 1) * PIXEL_BYTES) + 2] + pPixelLinePrev[(x * PIXEL_BYTES) + 2] + pPixelLinePrev[((x + 1) * PIXEL_BYTES) + 2] +
                            pPixelLine[((x - 1) * PIXEL_BYTES) + 2] + pPixelLine[(x * PIXEL_BYTES) + 2] + pPixelLine[((x + 1) * PIXEL_BYTES) + 2] +
                            pPixelLineNext[((x - 1) * PIXEL_BYTES) + 2] + pPixelLineNext[(x * PIXEL_BYTES) + 2] + (pPixelLineNext[((x + 1) * PIXEL_BYTES) + 2]);

                        // Each total is at most 9*255, so dividing by 9 always fits in a byte.
                        // Each total is written back to the same byte offset it was summed from.
                        pPixelLine[(x * PIXEL_BYTES)] = (byte)(iRed / 9);
                        pPixelLine[(x * PIXEL_BYTES) + 1] = (byte)(iGreen / 9);
                        pPixelLine[(x * PIXEL_BYTES) + 2] = (byte)(iBlue / 9);
                    }
                }

                //Unlock the bitmap data:
                tBitmap.UnlockBits(tBitmapData);

                m_tImage = tBitmap;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Applies a sharpening filter to the image
        /// </summary>
        /// <returns>False if there has been an error, true otherwise</returns>
        public unsafe bool ApplySharpen()
        {
            try
            {
                const int PIXEL_BYTES = 4;

                //Image without value, exit:
                if (m_tImage == null)
                {
                    return false;
                }

                //Obtain image as a Bitmap:
                Bitmap tBitmap = new Bitmap(m_tImage);

                //Lock bitmap to a BitmapData:
                BitmapData tBitmapData = tBitmap.LockBits(new Rectangle(0, 0, tBitmap.Width, tBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                int iBlue, iGreen, iRed;
                // The loops end at 1 because each pixel reads its upper-left neighbour; the
                // first row and the first column stay unchanged. They run from the bottom right,
                // so that neighbour is still unchanged when it is read.
                for (int y = tBitmapData.Height - 1; y >= 1; --y)
                {
                    byte* pPixelLinePrev = (byte*)(void*)tBitmapData.Scan0 + ((y - 1) * tBitmapData.Stride);
                    byte* pPixelLine = (byte*)(void*)tBitmapData.Scan0 + (y * tBitmapData.Stride);

                    for (int x = tBitmapData.Width - 1; x >= 1; --x)
                    {
                        //Filtro:
                        iRed = (int)(pPixelLine[(x * PIXEL_BYTES)] + 0.5 * (pPixelLine[(x * PIXEL_BYTES)] - pPixelLinePrev[((x - 1) * PIXEL_BYTES)]));
                        iGreen = (int)(pPixelLine[(x * PIXEL_BYTES) + 1] + 0.5 * (pPixelLine[(x * PIXEL_BYTES) + 1] - pPixelLinePrev[((x - 1) * PIXEL_BYTES) + 1]));
                        iBlue = (int)(pPixelLine[(x * PIXEL_BYTES) + 2] + 0.5 * (pPixelLine[(x * PIXEL_BYTES) + 2] - pPixelLinePrev[((x - 1) * PIXEL_BYTES) + 2]));

                        // Overshoot on strong edges can leave 0..255, so the result is clamped
                        // before the byte write.
                        if (iRed > 255) iRed = 255;
                        else if (iRed < 0) iRed = 0;

                        if (iGreen > 255) iGreen = 255;
                        else if (iGreen < 0) iGreen = 0;

                        if (iBlue > 255) iBlue = 255;
                        else if (iBlue < 0) iBlue = 0;

                        pPixelLine[(x * PIXEL_BYTES)] = (byte)iRed;
                        pPixelLine[(x * PIXEL_BYTES) + 1] = (byte)iGreen;
                        pPixelLine[(x * PIXEL_BYTES) + 2] = (byte)iBlue;
                    }
                }

                //Unlock the bitmap data:
                tBitmap.UnlockBits(tBitmapData);

                m_tImage = tBitmap;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Applies a normalization to the image
        /// </summary>
        /// <param name="bGrayscale">True if image must be normalized in grayscale, false otherwise</param>
        /// <param name="fBlackPointPercent">Black point lavel, limit for low points</param>
        /// <param name="fWhitePointPercent">White point lavel, limit for high points</param>
        /// <returns>False if there has been an error, true otherwise</returns>
        public unsafe bool ApplyNormalization(bool bGrayscale, float fBlackPointPercent = 0.1f, float fWhitePointPercent = 0.1f)
        {
            try
            {
                int[] iaBrightnessLevels = new int[256];
                int iBlackPoint = 0;
                int iWhitePoint = 255;
                int iTotalPixels;
                int iPixelsSum = 0;
                double dBlackPoint;
                double dWhitePoint;
                double dFactor;

                //Imagen inválida, error:
                if (m_tImage == null)
                {
                    return false;
                }

                //Obtenemos la imajen como un mapa de bits:
                Bitmap tSource = new Bitmap(m_tImage);

                //Obtenemos el BitmapData:
                BitmapData tSourceData = tSource.LockBits(new Rectangle(0, 0, tSource.Width, tSource.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

                //Obtenemos la imajen destino:
                Bitmap tDest = new Bitmap(tSource.Width, tSource.Height);

                //Obtenemos su BitmapData:
                BitmapData tDestinationData = tDest.LockBits(new Rectangle(0, 0, tDest.Width, tDest.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                //Get start of pixel array
                int iStride1 = tSourceData.Stride;
                byte* pStartPointer1 = (byte*)(void*)tSourceData.Scan0;

                for (int i = 0; i < tSource.Height; i++)
                {
                    for (int j = 0; j < tSource.Width; j++)
                    {
                        // The histogram counts only byte 0 of each pixel, the blue channel in this
                        // format.
                        iaBrightnessLevels[pStartPointer1[i * iStride1 + j * 4]]++;
                    }
                }

                //Get total pixel for percentage (then times 255)
                iTotalPixels = tSource.Width * tSource.Height;

                //Get black point
                dBlackPoint = iTotalPixels * fBlackPointPercent;

                while (iBlackPoint < 255)
                {
                    // The black point is the first level at which the running count from the dark
                    // end goes past the threshold; it stops at 255 at most.
                    iPixelsSum += iaBrightnessLevels[iBlackPoint];

                    if (iPixelsSum > dBlackPoint)
                    {
                        break;
                    }

                    iBlackPoint++;
                }

                //Get white point
                dWhitePoint = iTotalPixels * fWhitePointPercent;

                iPixelsSum = 0;
                while (iWhitePoint > 0)
                {
                    // The white point is found the same way from 255 downward and stops at 0 at
                    // most.
                    iPixelsSum += iaBrightnessLevels[iWhitePoint];

                    if (iPixelsSum > dWhitePoint)
                    {
                        break;
                    }

                    iWhitePoint--;
                }

                //Normalization factor; an image of one level keeps its colours:
                if (iWhitePoint == iBlackPoint)
                {
                    iBlackPoint = 0;
                    iWhitePoint = 255;
                }
                dFactor = 255.0 / (iWhitePoint - iBlackPoint);


                //Get start of pixel array
                byte* pStartPointer2 = (byte*)(void*)tDestinationData.Scan0;

                for (int i = 0; i < tSource.Height; i++)
                {
                    for (int j = 0; j < tSource.Width; j++)
                    {
                        // The source stride serves for both bitmaps, since both have the same
                        // width and are locked as Format32bppArgb.
                        int iPixelStart = i * iStride1 + j * 4;

                        if (bGrayscale)
                        {
                            // In grayscale mode the blue byte drives all three channels.
                            byte btTemp = (byte)Math.Min(Math.Max(Math.Round((pStartPointer1[iPixelStart] - iBlackPoint) * dFactor), 0), 255);

                            pStartPointer2[iPixelStart] = btTemp;
                            pStartPointer2[iPixelStart + 1] = btTemp;
                            pStartPointer2[iPixelStart + 2] = btTemp;
                            // Alpha is forced to 255, so the result is fully opaque.
                            pStartPointer2[iPixelStart + 3] = 255;
                        }
                        else
                        {
                            byte btTemp = (byte)Math.Min(Math.Max(Math.Round((pStartPointer1[iPixelStart] - iBlackPoint) * dFactor), 0), 255);
                            pStartPointer2[iPixelStart] = btTemp;

                            btTemp = (byte)Math.Min(Math.Max(Math.Round((pStartPointer1[iPixelStart + 1] - iBlackPoint) * dFactor), 0), 255);
                            pStartPointer2[iPixelStart + 1] = btTemp;

                            btTemp = (byte)Math.Min(Math.Max(Math.Round((pStartPointer1[iPixelStart + 2] - iBlackPoint) * dFactor), 0), 255);
                            pStartPointer2[iPixelStart + 2] = btTemp;

                            pStartPointer2[iPixelStart + 3] = 255;
                        }
                    }
                }

                //Unlock the bitmap data:
                tSource.UnlockBits(tSourceData);
                tDest.UnlockBits(tDestinationData);
                tSource.Dispose();

                m_tImage = tDest;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Applies a sepcific color matrix to the bitmap
        /// </summary>
        /// <param name="tColorMatrix">Color Matrix we want to apply</param>
        /// <returns>False if there has been an error, true otherwise</returns>
        private bool ApplyColorMatrix(ColorMatrix tColorMatrix)
        {
            try
            {
                if (m_tImage == null)
                {
                    return false;
                }

                //Imagen en la que almacenamos; tiene el mismo tamaño que a original:
                Bitmap tBitmap = new Bitmap(m_tImage.Width, m_tImage.Height);

                using (Graphics tGraphics = Graphics.FromImage(tBitmap))
                {
                    using (ImageAttributes tImageAttributes = new ImageAttributes())
                    {
                        //Aplicar la matriz de color y dibujar luego la imagen sobre la imagen nueva:
                        tImageAttributes.SetColorMatrix(tColorMatrix);
                        // The source is drawn at its own size into a same-size bitmap, so only
                        // colours change.
                        tGraphics.DrawImage(m_tImage, new Rectangle(0, 0, m_tImage.Width, m_tImage.Height), 0, 0, m_tImage.Width, m_tImage.Height, GraphicsUnit.Pixel, tImageAttributes);
                        tGraphics.Dispose();
                    }
                }

                m_tImage = tBitmap;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the matrix for the gray scale filter
        /// </summary>
        /// <returns>The Color Matrix for the filter</returns>
        private ColorMatrix GetGrayscaleColorMatrix()
        {
            // GDI+ multiplies the colour as a row vector, so each column here is one output
            // channel; all three get 0.3R + 0.59G + 0.11B.
            return new ColorMatrix(new float[][] 
                {new float[] {.3f, .3f, .3f, 0, 0},
                new float[] {.59f, .59f, .59f, 0, 0},
                new float[] {.11f, .11f, .11f, 0, 0},
                new float[] {0, 0, 0, 1, 0},
                new float[] {0, 0, 0, 0, 1}});
        }

        /// <summary>
        /// Gets the matrix for the sepia filter
        /// </summary>
        /// <returns>The Color Matrix for the filter</returns>
        private ColorMatrix GetSepiaColorMatrix()
        {
            return new ColorMatrix(new float[][] 
                {new float[] {.393f, .349f, .272f, 0, 0},
                new float[] {.769f, .686f, .534f, 0, 0},
                new float[] {.189f, .168f, .131f, 0, 0},
                new float[] {0, 0, 0, 1, 0},
                new float[] {0, 0, 0, 0, 1}});
        }

        /// <summary>
        /// Gets the matrix for the sepia color filter
        /// </summary>
        /// <param name="bRed">True if applying red sepia</param>
        /// <param name="bGreen">True if applying green sepia</param>
        /// <param name="bBlue">True if applying blue sepia</param>
        /// <returns>The Color Matrix for the filter</returns>
        private ColorMatrix GetSepiaColoredColorMatrix(bool bRed, bool bGreen, bool bBlue)
        {
            // With no flag set, all three columns match and the result is grey; each flag raises
            // one channel's weight on the diagonal, so pink raises both red and blue.
            List<float> lRed = new List<float>() { .349f, .349f, .349f };
            List<float> lGreen = new List<float>() { .686f, .686f, .686f };
            List<float> lBlue = new List<float>() { .168f, .168f, .168f };

            if (bRed)
            {
                lRed[0] = .972f;
            }
            if (bGreen)
            {
                lGreen[1] = .934f;
            }
            if (bBlue)
            {
                lBlue[2] = .925f;
            }

            return new ColorMatrix(new float[][] 
                {new float[] {lRed[0], lRed[1], lRed[2], 0, 0},
                new float[] {lGreen[0], lGreen[1], lGreen[2], 0, 0},
                new float[] {lBlue[0], lBlue[1], lBlue[2], 0, 0},
                new float[] {0, 0, 0, 1, 0},
                new float[] {0, 0, 0, 0, 1}});
        }


        /// <summary>
        /// Gets the matrix for the invert color filter
        /// </summary>
        /// <returns>The Color Matrix for the filter</returns>
        private ColorMatrix GetInvertColorMatrix()
        {
            // The fifth row is added after scaling, so each channel becomes 1 - c on the 0..1
            // scale while alpha is kept.
            return new ColorMatrix(new float[][] 
                {new float[] {-1, 0, 0, 0, 0},
                new float[] {0, -1, 0, 0, 0},
                new float[] {0, 0, -1, 0, 0},
                new float[] {0, 0, 0, 1, 0},
                new float[] {1, 1, 1, 0, 1}});
        }

        /// <summary>
        /// Gets the matrix for the brightness filter
        /// </summary>
        /// <param name="fBrightness">Brightness factor</param>
        /// <returns>The Color Matrix for the filter</returns>
        private ColorMatrix GetBrightnessMatrix(float fBrightness)
        {
            return new ColorMatrix(new float[][] 
                {new float[] {1, 0, 0, 0, 0},
                new float[] {0, 1, 0, 0, 0},
                new float[] {0, 0, 1, 0, 0},
                new float[] {0, 0, 0, 1, 0},
                new float[] {fBrightness, fBrightness, fBrightness, 0, 1}});
        }

        /// <summary>
        /// Gets the matrix for the scale color filter
        /// </summary>
        /// <param name="fRed">Red factor</param>
        /// <param name="fGreen">Green factor</param>
        /// <param name="fBlue">Blue factor</param>
        /// <returns>The Color Matrix for the filter</returns>
        private ColorMatrix GetScaleColorsMatrix(float fRed, float fGreen, float fBlue)
        {
            return new ColorMatrix(new float[][] 
                {new float[] {1, 0, 0, 0, 0},
                new float[] {0, 1, 0, 0, 0},
                new float[] {0, 0, 1, 0, 0},
                new float[] {0, 0, 0, 1, 0},
                new float[] {fRed, fGreen, fBlue, 0, 1}});
        }


        /// <summary>
        /// Checks if the given extension is an ASCII extension
        /// </summary>
        /// <param name="sFileName">Extension to check</param>
        /// <returns>True if the extension is ASCII</returns>
        public bool IsASCIIExtension(string sFileName)
        {
            string sExtension = Path.GetExtension(sFileName).ToLower();

            // Path.GetExtension keeps the leading dot and ToLower makes the match
            // case-insensitive, so "PIC.TXT" counts as ASCII.
            if (!(sExtension == "") && sExtension == CPCE_EXTENSION_ASCII)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Saves the image as a ASCII file
        /// </summary>
        /// <param name="sFileName">File name to save the image</param>
        /// <returns>False if there has been an error, true otherwise</returns>
        public unsafe bool SaveAsASCII(string sFileName)
        {
            try
            {
                StringBuilder sbConvert = new StringBuilder("");
                const int PIXEL_BYTES = 4;
                // This is the brightness step per character; the default nine characters give
                // 255/8 = 31. A one-character set divides by zero, and the method then returns
                // false.
                int iMin = 255 / (m_sASCIICharacters.Length - 1);
                int iResult;

                //Image without value, exit:
                if (m_tImage == null)
                {
                    return false;
                }

                //Obtain image as a Bitmap:
                Bitmap tBitmap = new Bitmap(m_tImage);

                //Lock bitmap to a BitmapData:
                BitmapData tBitmapData = tBitmap.LockBits(new Rectangle(0, 0, tBitmap.Width, tBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

                // The last row and the last column of the image are not written.
                for (int y = 0; y < (tBitmapData.Height - 1); ++y)
                {
                    byte* pPixelLine = (byte*)(void*)tBitmapData.Scan0 + (y * tBitmapData.Stride);

                    for (int x = 0; x < (tBitmapData.Width - 1); ++x)
                    {
                        // The channel average divided by the step indexes the character set, dark
                        // pixels first: 0 maps to '@' and 255 to 255/31 = 8, the space. With sets
                        // whose length does not divide evenly, the index could pass the last
                        // character (127 with 100 characters), so it stops at the last one.
                        iResult = (pPixelLine[(x * PIXEL_BYTES)] + pPixelLine[(x * PIXEL_BYTES) + 1] + pPixelLine[(x * PIXEL_BYTES) + 2]) / 3;
                        iResult = Math.Min(iResult / iMin, m_sASCIICharacters.Length - 1);
                        sbConvert.Append(m_sASCIICharacters[iResult]);
                    }

                    //Line feed:
                    sbConvert.Append(CPCE_ASCII_LINEFEED);
                }

                //Unlock the bitmap data:
                tBitmap.UnlockBits(tBitmapData);
                tBitmap.Dispose();

                //Save file:
                File.WriteAllText(sFileName, sbConvert.ToString());

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

/*
 * Wraps an image together with its encoded bytes so it can be serialized. GetObjectData writes the
 * name, the type and the bytes (as sbyte[]), and the deserializing constructor rebuilds the Image
 * from those bytes. Each public constructor loads the image from a file, a memory stream or an
 * existing Image, and registers the instance with ApplicationContext as traceable. The decoded
 * Image is not serialized; dispose releases it, and the finalizer calls dispose.
 */
using System;
using System.Text;


namespace com.renvonix.utils
{
    using global::System.Drawing;
    using Imaging = global::System.Drawing.Imaging;
    using ImageFormat = global::System.Drawing.Imaging.ImageFormat;
    using global::System.IO;
    using global::System.Runtime.Serialization;

    [Serializable]
    public class SerializableImage : ISerializable
    {
        private const string SERIALIZATION_ID_IMAGE_SOURCE = "ImageSource";
        private const string SERIALIZATION_ID_NAME = "Name";
        private const string SERIALIZATION_ID_TYPE = "Type";

        private string name;
        private int type;
        /// <summary>
        /// Encoded image bytes, converted from byte[] through SupportClass. This is the only image
        /// data that gets serialized.
        /// </summary>
        private sbyte[] imageSource;
        [NonSerialized]
        private Image image;

        public SerializableImage(string fileName)
        {
            var AC = ApplicationContext.Singleton;
            ApplicationContext.addTraceableObject(this);
            // Only the file name is kept, without its directory. type stays 0 for this
            // constructor.
            name = Path.GetFileName(fileName);
            imageSource = FileHelper.fileToByteArray(fileName);
            // GDI+ keeps the file locked until the Image is disposed.
            image = Image.FromFile(fileName);
        }

        public SerializableImage(string name, int type, RenvonixMemoryStream memoryStream)
        {
            var AC = ApplicationContext.Singleton;
            ApplicationContext.addTraceableObject(this);
            this.name = name;
            this.type = type;
            imageSource = SupportClass.ToSByteArray(memoryStream.ToArray());
            // The stream stays open until decoding is done; GDI+ images loaded from a stream may
            // need it for their lifetime, so the image is decoded from its own copy of the bytes.
            image = Image.FromStream(new MemoryStream(memoryStream.ToArray()));
            memoryStream.Close();
        }

        public SerializableImage(Image sourceImage)
        {
            var AC = ApplicationContext.Singleton;
            ApplicationContext.addTraceableObject(this);
            RenvonixMemoryStream memoryStream = new RenvonixMemoryStream();
            sourceImage.Save(memoryStream, new ImageFormat(new System.Guid()));
            imageSource = SupportClass.ToSByteArray(memoryStream.ToArray());
            image = Image.FromStream(new MemoryStream(memoryStream.ToArray()));
            // Closing the stream here does not affect the image, which was decoded from a separate
            // copy of the bytes.
            memoryStream.Close();
        }

        /// <summary>
        /// Reads back the three values written by GetObjectData under the same keys. Unlike the
        /// public constructors, it does not register the object as traceable.
        /// </summary>
        protected internal SerializableImage(SerializationInfo serializationInfo, StreamingContext context)
        {
            name = serializationInfo.GetString(SERIALIZATION_ID_NAME);
            type = serializationInfo.GetInt32(SERIALIZATION_ID_TYPE);
            sbyte[] data = new sbyte[0];
            // data is only used to supply the sbyte[] type to GetValue.
            imageSource = (sbyte[])serializationInfo.GetValue(SERIALIZATION_ID_IMAGE_SOURCE, data.GetType());
            // The bytes are converted back to unsigned form before decoding.
            MemoryStream stream = new MemoryStream(FileHelper.byteToUbyte(imageSource));
            image = Image.FromStream(new MemoryStream(stream.ToArray()));
            stream.Close();
        }

        public static bool isImageFileExtension(String fileExtension)
        {
            // Matching is case-insensitive through ToUpper. An extension with a leading dot such
            // as ".jpg" does not match, and a null argument throws.
            return 
                fileExtension.ToUpper().Equals("bmp".ToUpper()) ||
                fileExtension.ToUpper().Equals("rle".ToUpper()) ||
                fileExtension.ToUpper().Equals("dib".ToUpper()) ||

                fileExtension.ToUpper().Equals("gif".ToUpper()) ||

                fileExtension.ToUpper().Equals("jpg".ToUpper()) ||
                fileExtension.ToUpper().Equals("jpeg".ToUpper()) ||
                fileExtension.ToUpper().Equals("jpe".ToUpper()) ||
                fileExtension.ToUpper().Equals("jfif".ToUpper()) ||

                fileExtension.ToUpper().Equals("emf".ToUpper()) ||
                fileExtension.ToUpper().Equals("wmf".ToUpper()) ||

                fileExtension.ToUpper().Equals("tif".ToUpper()) ||
                fileExtension.ToUpper().Equals("tiff".ToUpper()) ||

                fileExtension.ToUpper().Equals("png".ToUpper()) ||

                fileExtension.ToUpper().Equals("ico".ToUpper());

        }


        /// <summary>
        /// A second call finds image null and only sets imageSource to null again. Afterwards Image
        /// and ImageSource both return null.
        /// </summary>
        public virtual void dispose()
        {
            if (image != null)
            {
                image.Dispose();
                image = null;
            }
            imageSource = null;
        }

        public virtual void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            serializationInfo.AddValue(SERIALIZATION_ID_NAME, name);
            serializationInfo.AddValue(SERIALIZATION_ID_TYPE, type);
            serializationInfo.AddValue(SERIALIZATION_ID_IMAGE_SOURCE, imageSource);
        }


        public virtual Image Image
        {
            get
            {
                return image;
            }
        }

        public virtual sbyte[] ImageSource
        {
            get
            {
                return imageSource;
            }
        }

        public virtual string Name
        {
            get
            {
                return name;
            }
        }

        public virtual int Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Finalizer that frees the GDI+ image if dispose was never called.
        /// </summary>
        ~SerializableImage()
        {
            dispose();
        }

    }

}

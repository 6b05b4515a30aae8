/*
 * Holds a contact's picture under an id and serializes it as the id, a HasImage flag and, when
 * present, the image converted to a string by LorritorHelper. Errors in either direction are
 * logged, not thrown, so a failed read yields an object holding only the fields read so far. A
 * picture can also be rebuilt from string segments: AddToPictureData collects them by sequence
 * number, starting over at 0, and ConstructImageFromPictureData joins and decodes them, then
 * empties the buffer. Setting Picture discards the cached sized copy.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;

using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging
{
    [Serializable]
    public class ContactPicture : ISerializable
    {
        private string id = "";
        private System.Drawing.Image picture = null;
        // The picture sized is not serialized.
        private System.Drawing.Image pictureSized = null;
        private ArrayList pictureData = new ArrayList();

        public ContactPicture()
        {
        }

        #region Serializable implementation
        public ContactPicture(SerializationInfo info, StreamingContext ctxt)
        {
            string myErrorMessage = "";

            try
            {
                this.id = (string)info.GetValue("ID", typeof(string));

                bool bHasImage = (bool)info.GetValue("HasImage", typeof(bool));

                if (bHasImage)
                {
                    this.picture = LorritorHelper.StringToImage((string)info.GetValue("Image", typeof(string)), out myErrorMessage);
                }

                if ((myErrorMessage != null) && (myErrorMessage.Length > 0))
                {
                    Log.OutputError(myErrorMessage);
                }
            }
            catch (Exception Ex)
            {
                Log.OutputError("Deserialize error. Contact info can not be retrieved. " + Ex.Message + " - " + Ex.StackTrace);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            string myErrorMessage = "";

            try
            {
                info.AddValue("ID", this.id);
                info.AddValue("HasImage", this.Picture != null);

                if (this.Picture != null)
                {
                    info.AddValue("Image", LorritorHelper.ImageToString(this.Picture, out myErrorMessage));
                }

                if ((myErrorMessage != null) && (myErrorMessage.Length > 0))
                {
                    Log.OutputError(myErrorMessage);
                }
            }
            catch (Exception Ex)
            {
                Log.OutputError("Serialize error. Contact Info is not saved. " + Ex.Message + " - " + Ex.StackTrace);
            }
        }
        #endregion

        #region Properties
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public System.Drawing.Image Picture
        {
            get { return picture; }
            set
            {
                picture = value;
                // Clearing the sized copy keeps it from showing an older picture after a new one
                // is set.
                pictureSized = null;
            }
        }

        public System.Drawing.Image PictureSized
        {
            get { return pictureSized; }
            set { pictureSized = value; }
        }

        public void AddToPictureData(string segment, int seq)
        {
            // Sequence 0 starts a new image and discards earlier segments; gaps are padded with
            // empty strings, so seq 2 on an empty list adds three entries and fills index 2. A
            // negative seq skips the loop, and the indexer then throws.
            if (seq == 0)
            {
                pictureData.Clear();
            }
            while (pictureData.Count < (seq + 1))
            {
                pictureData.Add("");
            }
            pictureData[seq] = segment;
        }

        public System.Drawing.Image ConstructImageFromPictureData(out string errorMessage)
        {
            System.Drawing.Image myImage = null;

            string imageString = "";
            // Segments join in index order, and any that were never filled stay empty; the buffer
            // is cleared afterwards even when decoding returns no image.
            foreach (string segment in this.pictureData)
            {
                imageString += segment;
            }

            myImage = LorritorHelper.StringToImage(imageString, out errorMessage);

            this.pictureData.Clear();

            return myImage;
        }
        #endregion
    }
}

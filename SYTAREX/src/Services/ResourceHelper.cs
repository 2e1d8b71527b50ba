/*
 * Writes a byte array resource to a file, creating or overwriting it, and reports any failure in a
 * message box instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    public static class ResourceHelper
    {
        /// <summary>
        /// Saves the embedded byte array resource to the filename
        /// specified.
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="fileSpec"></param>
        public static void SaveBinaryResource(object resource, string fileSpec)
        {
            FileStream fstream = null;
            try
            {
                // A resource that is not a byte array fails this cast and is reported in the
                // message box as well.
                byte[] data = (byte[])resource;
                fstream = new FileStream(fileSpec, FileMode.Create);
                fstream.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show("File not created: " + ex.Message);
            }
            finally
            {
                if (fstream != null)
                    fstream.Close();
            }
        }
    }
}

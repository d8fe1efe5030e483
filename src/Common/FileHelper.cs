/*
 * Stores known devices in the application's isolated storage as one text line per device, in
 * SaveFolder\SavedFile.txt. Saving appends a line of the form name,address,flag, followed by a
 * trailing comma. Loading reads the whole file, splits it on commas and rebuilds devices three
 * fields at a time. Duplicate addresses are dropped on load, keeping the first one. Since loading
 * splits on every comma, a comma in a name is saved as a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.IO.IsolatedStorage;

namespace Common
{
    public class FileHelper
    {
        public static void  SaveDeviceInfo(DeviceInfo devInfo)
        {
            IsolatedStorageFile isolatedStore = IsolatedStorageFile.GetUserStoreForApplication();
            StreamWriter writeStream = null;
            // The file is created with CreateNew only when the folder is new; if the folder exists
            // but the file does not, Append also creates it.
            if (!isolatedStore.DirectoryExists("SaveFolder"))
            {
               isolatedStore.CreateDirectory("SaveFolder");

               writeStream = new StreamWriter(new IsolatedStorageFileStream("SaveFolder\\SavedFile.txt",
                   System.IO.FileMode.CreateNew,
                   isolatedStore));
            }
            else
            {
                writeStream = new StreamWriter(new IsolatedStorageFileStream("SaveFolder\\SavedFile.txt",
                      System.IO.FileMode.Append,
                      isolatedStore));
            }
          
            // The trailing comma ends every record with a separator, so after splitting, each
            // record's name begins with the line break left from the line before and the groups of
            // three line up.
            StringWriter stringWriter=new StringWriter();
            stringWriter.Write(devInfo.Name.Replace(',', ';'));
            stringWriter.Write(",");
            stringWriter.Write(devInfo.Address);
            stringWriter.Write(",");
            stringWriter.Write(devInfo.IsPaired);
            stringWriter.Write(",");

            writeStream.WriteLine(stringWriter.ToString());
            writeStream.Close();

        }
        public static List<DeviceInfo> LoadDeviceInfo()
        {
            List<DeviceInfo> infoList = new List<DeviceInfo>();
            IsolatedStorageFile isolatedStore = IsolatedStorageFile.GetUserStoreForApplication();
            StreamReader readStream=null;
            // Any failure (missing file, an unparsable flag, or a short final group) ends loading
            // here and returns the devices gathered so far, which is an empty list when the file
            // is missing.
            try
            {
                readStream = new StreamReader(new IsolatedStorageFileStream("SaveFolder\\SavedFile.txt",
                       System.IO.FileMode.Open,
                       isolatedStore));
                String devInfoContent = readStream.ReadToEnd();
                readStream.Close();
                string[] devInfoArr = devInfoContent.Split(',');

                // For the text Phone,00:11,True, plus line break, the split gives Phone, 00:11,
                // True and a final line-break piece; at that piece the Address read runs past the
                // array, which throws and ends the loop.
                for (int i = 0; i < devInfoArr.Length; i=i + 3)
                {
                    DeviceInfo info = new DeviceInfo();
                    // Strips the line break that the previous record's WriteLine left at the start
                    // of this field.
                    info.Name = devInfoArr[i].TrimStart('\r', '\n');
                    info.Address=devInfoArr[i + 1];
                    // Accepts the True or False text that writing a bool produces.
                    info.IsPaired=bool.Parse(devInfoArr[i+2]);
                    // Contains uses DeviceInfo.Equals, so a later record with the same address, in
                    // any letter case, is skipped.
                    if (!infoList.Contains(info))
                    {
                        infoList.Add(info);
                    }
                    
                }
            }catch
            { }
          
            return infoList;
        }
    }
}

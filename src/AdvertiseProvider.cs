/*
 * Picks a random advertising image file name by mapping the culture-specific advertise folder
 * through the current web request, collecting the bare names of the files there and choosing one
 * at random.
 */
using RenneDor.Dornevik.Core.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

namespace RenneDor.Dornevik.Advertise
{
  public class AdvertiseProvider
  {
    public string ProvideAdImage()
    {
      // Throws when called outside a request, because mapping the folder needs
      // HttpContext.Current.
      string path = this.GetFolder();
      List<string> images = this.GetImages(path);
      return this.GenerateImageByRandom(images);
    }

    private string GetFolder()
    {
      HttpContext current = HttpContext.Current;
      if (current == null)
        throw new Exception("Current httpcontext is null");
      else
        return current.Server.MapPath(string.Format("~/Content/Images/Advertise/{0}", AppSettings.DefaultCulture));
    }

    private List<string> GetImages(string path)
    {
      DirectoryInfo directoryInfo = new DirectoryInfo(path);
      List<string> stringList = new List<string>();
      // Only files are kept, since subdirectory entries fail the FileInfo cast and are skipped. A
      // missing folder makes GetFileSystemInfos throw rather than give an empty list.
      foreach (FileSystemInfo info in directoryInfo.GetFileSystemInfos())
      {
        FileInfo fileInfo = info as FileInfo;
        if (fileInfo != null)
          stringList.Add(fileInfo.Name);
      }
      return stringList;
    }

    private string GenerateImageByRandom(List<string> images)
    {
      if (images == null || images.Count == 0)
      {
        // Empty folder falls back to a default bare file name, like the listed entries.
        return "advertise1.jpg";
      }
      else
      {
        Random random = new Random();
        // The upper bound is exclusive, so with 3 images the index is 0, 1 or 2.
        int index = random.Next(0, images.Count);
        if (index >= 0 && index < images.Count)
          return images[index];
        else
          return images[0];
      }
    }
  }
}

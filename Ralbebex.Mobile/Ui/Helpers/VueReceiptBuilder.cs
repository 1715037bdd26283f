/*
 * Builds a receipt HTML page by splicing scripts, styles, data and a receipt template into a
 * shared HTML template read from the Receipt asset folder. The template is read and split once per
 * process into a static list in which each marker is its own element. Build copies that list,
 * swaps each marker element for its content, and joins the pieces. Any instance can trigger the
 * first load, which throws if a marker is absent.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ralbebex.Mobile.Ui.Helpers
{
  public class VueReceiptBuilder
  {
    /// <summary>
    /// Shared by all instances; null until the first constructor call runs LoadHtmlTemplate, after
    /// which it holds the pieces in order.
    /// </summary>
    private static List<string> parts = null;

    private const string VueJsMarker = "<!-- vue_js -->";
    private const string CustomJsMarker = "<!-- custom_js -->";
    private const string CustomCssMarker = "/* custom_css */";
    private const string MlxDataMarker = "{} /* MLX_data */";
    private const string ReceiptTemplMarker = "<!-- receipt_template_here -->";

    private IFileService fileService = Resolver.Resolve<IFileService>();

    public VueReceiptBuilder()
    {
      if (VueReceiptBuilder.parts == null)
      {
        LoadHtmlTemplate();
      }
    }

    public string Build(string customJs, string customCss, string mlxData, string receiptTemplate)
    {
      // Works on a copy so the shared parts keep their marker elements for later builds.
      List<string> fullTemplate = new List<string>(VueReceiptBuilder.parts);

      ReplaceMarker(fullTemplate, VueReceiptBuilder.VueJsMarker, GetAsset("vue.min.js"));
      ReplaceMarker(fullTemplate, VueReceiptBuilder.CustomJsMarker, customJs);
      ReplaceMarker(fullTemplate, VueReceiptBuilder.CustomCssMarker, customCss);
      ReplaceMarker(fullTemplate, VueReceiptBuilder.MlxDataMarker, mlxData);
      ReplaceMarker(fullTemplate, VueReceiptBuilder.ReceiptTemplMarker, receiptTemplate);

      // Replaced markers are joined with no separator, so the content sits exactly where the
      // marker was.
      string fullTemplateStr = String.Join("", fullTemplate);
      return fullTemplateStr;
    }

    private void LoadHtmlTemplate()
    {
      VueReceiptBuilder.parts = new List<string>();

      VueReceiptBuilder.parts.Add(GetAsset("htmlTemplate.htm"));
      ParseMarker(VueReceiptBuilder.VueJsMarker);
      ParseMarker(VueReceiptBuilder.CustomJsMarker);
      ParseMarker(VueReceiptBuilder.CustomCssMarker);
      ParseMarker(VueReceiptBuilder.MlxDataMarker);
      ParseMarker(VueReceiptBuilder.ReceiptTemplMarker);
    }

    private void ParseMarker(string marker)
    {
      bool found = false;
      for(int i = 0; i < VueReceiptBuilder.parts.Count; ++i)
      {
        string part = VueReceiptBuilder.parts[i];
        // Only the first part containing the marker is split, and only its first occurrence; any
        // later repeat stays as plain text.
        int pos = part.IndexOf(marker);
        if(pos >= 0)
        {
          found = true;
          // For "a<!-- vue_js -->b" the part becomes three entries, "a", the marker and "b", so
          // ReplaceMarker can find the marker by exact equality.
          VueReceiptBuilder.parts.RemoveAt(i);
          VueReceiptBuilder.parts.Insert(i, part.Substring(pos + marker.Length));
          VueReceiptBuilder.parts.Insert(i, marker);
          VueReceiptBuilder.parts.Insert(i, part.Substring(0, pos));
          break;
        }
      }

      if(!found)
      {
        throw new Exception("HTML receipt template is missing data");
      }
    }

    private void ReplaceMarker(List<string> list, string marker, string str)
    {
      for(int i = 0; i < list.Count; ++i)
      {
        // Matches whole elements only and stops at the first one; if none matches, the list is
        // left unchanged.
        if(list[i] == marker)
        {
          list[i] = str;
          break;
        }
      }
    }

    private String GetAsset(string filename)
    {
      string path = Path.Combine("Receipt", filename);

      return fileService.ReadAllTextFromAsset(path);
    }
  }
}

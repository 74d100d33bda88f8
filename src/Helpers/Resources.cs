/*
 * Finds the first embedded resource of this assembly whose name ends with "Template.xsd" and opens
 * it as a stream. Returns null when none exists; the caller owns the returned stream.
 */
using System.IO;
using System.Linq;
using System.Reflection;

namespace PrinterService.Helpers
{
  public class Resources
  {
    private static readonly string xsdSchemaName = "Template.xsd";

    public static Stream GetReceiptTemplateXsdSchema()
    {
      var assembly = Assembly.GetExecutingAssembly();
      var resourceName = assembly.GetManifestResourceNames().Where(r => r.EndsWith(xsdSchemaName)).FirstOrDefault();
      if (resourceName != null)
      {
        return assembly.GetManifestResourceStream(resourceName);
      }

      return null;
    }
  }
}

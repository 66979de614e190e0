using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class LoginResources
{
	private static ResourceManager resourceMan;

	private static CultureInfo resourceCulture;

	internal LoginResources()
	{
	}

	internal static ResourceManager GetResourceManager()
	{
		if (resourceMan == null)
		{
			resourceMan = new ResourceManager(StringDecoder.Lookup(-2097815780), typeof(LoginResources).Assembly);
		}
		return resourceMan;
	}

	internal static CultureInfo GetResourceCulture()
	{
		return resourceCulture;
	}

	internal static void SetResourceCulture(CultureInfo culture)
	{
		resourceCulture = culture;
	}

	internal static string GetDefaultText()
	{
		return GetResourceManager().GetString("DefaultText", resourceCulture);
	}
}

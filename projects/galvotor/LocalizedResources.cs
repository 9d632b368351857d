/// <summary>
///   Een sterk getypeerde resource-klasse om gelokaliseerde tekenreeksen, enzovoort.. te zoeken
/// </summary>
// Deze klasse is automatisch gegenereerd door de klasse StronglyTypedResourceBuilder.
// door een hulpprogramma zoals ResGen of Visual Studio.
// Als u een lid wilt toevoegen of verwijderen, bewerkt u het .ResX-bestand en voert u vervolgens ResGen
// opnieuw uit met de optie /str, of u herbouwt uw VS-project.
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class LocalizedResources {
    
    /// <summary>
    /// Created lazily on first lookup and then reused; the unsynchronized check lets two threads
    /// each build one, and the last assignment wins.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;
    
    /// <summary>
    /// Null means lookups use the current thread's CurrentUICulture.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal LocalizedResources() {
    }
    
    /// <summary>
    ///   Retourneert de in cache opgeslagen ResourceManager-instantie die wordt gebruikt door deze klasse.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            // The base name must match the embedded resource's name in this assembly, or every
            // lookup fails at runtime.
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("galvotor.Common.UI.Internal.Constants", typeof(LocalizedResources).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    /// <summary>
    ///   Retourneert de cultuur die voor alle zoekbewerkingen met deze resource-klasse wordt gebruikt.
    /// </summary>
    internal static global::System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    ///   Overschrijft de CurrentUICulture-eigenschap van de huidige thread voor alle
    ///   zoekbewerkingen met de sterk getypeerde resource-klasse.
    /// </summary>
    internal static void SetResourceCulture(global::System.Globalization.CultureInfo value) {
        // Affects every later lookup in the process, not only the calling thread.
        resourceCulture = value;
    }
    
    /// <summary>
    ///   Zoekt een gelokaliseerde bron van een hulpbron van het type System.Drawing.Bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetBitmap() {
        // The key must match the entry in the resource file; a missing key gives null, which the
        // cast passes through as a null bitmap.
        object obj = GetResourceManager().GetObject("Vul", resourceCulture);
        // A non-null resource of another type throws InvalidCastException here.
        return ((System.Drawing.Bitmap)(obj));
    }
}

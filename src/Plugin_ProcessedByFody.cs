/// <summary>
/// Holds two internal constant version strings, one per name.
/// </summary>
internal class Plugin_ProcessedByFody
{
    internal const string FodyVersion = "6.6.4.0";
    internal const string ReactiveUI = "18.4.22.6059";
}

namespace Substantive.ComponentModel.Blazor
{
    /// <summary>
    /// Marks a component whose inline style parameters are written out in the class itself. The
    /// attribute carries no members and triggers nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InlineStyleParametersAttribute : Attribute;
}

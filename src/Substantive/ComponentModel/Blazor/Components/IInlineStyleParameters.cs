namespace Substantive.ComponentModel.Blazor.Components
{
    /// <summary>
    /// The size, spacing and class parameters a styled component takes, and the inline style it
    /// builds from them.
    /// </summary>
    public interface IInlineStyleParameters
    {
        string? Width { get; set; }

        string? MaxWidth { get; set; }

        string? Height { get; set; }

        string? MaxHeight { get; set; }

        string? Padding { get; set; }

        string? Margin { get; set; }

        string? CssClasses { get; set; }

        /// <summary>
        /// Builds the CSS declaration list for the style attribute.
        /// </summary>
        string GenerateInlineStyle();
    }
}

/*
 * Drives the example page's three editors and its inline styles in Chromium, through one host
 * fixture shared by every test in the class. Each editor test opens a fresh page and checks the
 * starting content. It then types a new line at the end, presses the section's button and compares
 * the returned text exactly. ReadContentAsync also finds the matching entry in the host's recorded
 * log. Because that log is shared across the class, each editor's read has to produce exactly one
 * entry with its message.
 */
using Microsoft.Playwright;

namespace Substantive.Blazor.Experimental.Tests
{
    /// <summary>
    /// The components as the example app uses them, driven in Chromium.
    /// </summary>
    public class EditorDemoBrowserTests(EditorDemoHost host) : IClassFixture<EditorDemoHost>
    {
        [Fact]
        public async Task ProseMirrorEditorShowsContentAndReturnsTypedTextAsMarkdown()
        {
            var page = await host.OpenPageAsync();
            var editor = page.Locator("#prosemirror .ProseMirror");
            await Assertions.Expect(editor.Locator("h1")).ToHaveTextAsync("ProseMirror");
            await Assertions.Expect(editor.Locator("p")).ToHaveTextAsync("Starting text");

            await TypeAtEndAsync(page, editor, "Typed *line*");

            // The typed asterisks come back escaped as \*line\*, and the C# \\ is one backslash.
            // Toast UI below keeps them as typed.
            Assert.Equal("# ProseMirror\n\nStarting text\n\nTyped \\*line\\*", await ReadContentAsync(page, "prosemirror", "ProseMirror"));
        }

        [Fact]
        public async Task QuillEditorShowsContentAndReturnsTypedText()
        {
            var page = await host.OpenPageAsync();
            var editor = page.Locator("#quill .ql-editor");
            await Assertions.Expect(editor).ToHaveTextAsync("Quill starting text");

            await TypeAtEndAsync(page, editor, "Typed line");

            // Lines are joined by single newlines, and the text ends with a newline after the last
            // line.
            Assert.Equal("Quill starting text\nTyped line\n", await ReadContentAsync(page, "quill", "Quill"));
        }

        [Fact]
        public async Task ToastUIEditorShowsContentAndReturnsTypedMarkdown()
        {
            var page = await host.OpenPageAsync();
            var editor = page.Locator("#toastui .toastui-editor-md-container .ProseMirror");
            await Assertions.Expect(editor).ToContainTextAsync("## Toast UI");
            await Assertions.Expect(page.Locator("#toastui .toastui-editor-md-preview h2")).ToHaveTextAsync("Toast UI");

            await TypeAtEndAsync(page, editor, "Typed *line*");

            // Only a single newline separates the starting text from the typed line here, unlike
            // the blank line ProseMirror puts between paragraphs.
            Assert.Equal("## Toast UI\n\nStarting text\nTyped *line*", await ReadContentAsync(page, "toastui", "ToastUI"));
        }

        [Fact]
        public async Task InlineStyleIsWhatTheParametersGive()
        {
            var page = await host.OpenPageAsync();

            // Each style string is compared whole, so GenerateInlineStyle must keep this
            // declaration order and end every declaration with a semicolon.
            Assert.Equal("max-width:100%;width:100px;height:40px;padding:10px;", await page.Locator("body > div").GetAttributeAsync("style"));
            var container = page.Locator("#prosemirror > div");
            Assert.Equal("max-width:100%;height:320px;", await container.GetAttributeAsync("style"));
            // The container's class attribute must hold both class names, separated by a space.
            Assert.Equal("editor-container demo-editor", await container.GetAttributeAsync("class"));
            Assert.Equal("max-width:100%;height:200px;", await page.Locator("#quill > div").GetAttributeAsync("style"));
        }

        /// <summary>
        /// Starts a new line after the editor's content and types the text there.
        /// </summary>
        private static async Task TypeAtEndAsync(IPage page, ILocator editor, string text)
        {
            await editor.ClickAsync();
            // Control+End moves the caret to the end of the document, and Enter starts a new
            // block, so the text lands on its own line.
            await page.Keyboard.PressAsync("Control+End");
            await page.Keyboard.PressAsync("Enter");
            await page.Keyboard.TypeAsync(text);
        }

        /// <summary>
        /// Presses the section's button, waits for the text GetContent returned, and checks that
        /// the page logged the read inside its operation scope.
        /// </summary>
        private async Task<string> ReadContentAsync(IPage page, string section, string editorName)
        {
            await page.Locator($"#{section} > button").ClickAsync();
            var shown = page.Locator($"#{section} .content");
            // The shown text only appears after the button's handler has run, so the test waits
            // for it before reading.
            await Assertions.Expect(shown).Not.ToBeEmptyAsync();
            var content = (await shown.TextContentAsync())!;

            // The message includes the content length, which ties the entry to this read. For
            // Quill, "Quill starting text\nTyped line\n" has 31 characters, so the expected
            // message is "Quill returned 31 characters".
            var record = Assert.Single(host.Logs.GetSnapshot(), r => r.Message == $"{editorName} returned {content.Length} characters");
            // The entry's scopes must include a key-value scope whose OperationName is "GetContent
            // " plus the editor name, for example "GetContent Quill".
            Assert.Contains(record.Scopes.OfType<IEnumerable<KeyValuePair<string, object?>>>(),
                scope => scope.Contains(new KeyValuePair<string, object?>("OperationName", "GetContent " + editorName)));
            return content;
        }
    }
}

/*
 * Defines a styled test wrapper and three editor components, each of which hosts a script-side
 * text editor inside an inner div that it captures. Every component turns its size and spacing
 * parameters into an inline style string on its outer div. Each editor component creates a
 * MarkdownEditorJS in OnInitialized. On the first render it passes the captured element and
 * Content to that object and keeps the editor handle it gets back. GetContent reads text through
 * that handle, and DisposeAsync releases the handle and then the module. MarkdownEditorJS imports
 * its script bundle on its first call and reuses it for later calls.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Substantive.ComponentModel.Blazor;
using Substantive.ComponentModel.Blazor.Components;
using System.Text;

namespace Substantive.Blazor.Experimental
{
    /// <summary>
    /// Renders its child content inside one div whose style attribute comes from
    /// GenerateInlineStyle.
    /// </summary>
    [InlineStyleParameters]
    public class TestStyledComponent : ComponentBase, IInlineStyleParameters
    {
        [Parameter]
        public string? Width { get; set; }

        [Parameter]
        public string? MaxHeight { get; set; }

        [Parameter]
        public string? Height { get; set; }

        [Parameter]
        public string? Padding { get; set; }

        [Parameter]
        public string? Margin { get; set; }
        [Parameter]
        public string? CssClasses { get; set; }

        /// <summary>
        /// Defaults to 100%, so max-width is emitted unless the caller sets it to null or empty.
        /// </summary>
        [Parameter]
        public string? MaxWidth { get; set; } = "100%";
        [Parameter]
        public RenderFragment? ChildContent { get; set; }
        /// <summary>
        /// This runs after the first set of parameters has been applied, so these values replace
        /// any Width or Padding passed in on that pass. A later parameter update from the parent
        /// sets them again.
        /// </summary>
        protected override void OnInitialized()
        {
            Width = "100px";
            Padding = "10px";
        }
        /// <summary>
        /// Appends a name:value; pair for each non-empty property, always in this order: max-width,
        /// width, max-height, height, padding, margin. With the defaults above the result is
        /// max-width:100%;width:100px;padding:10px;, and with every property empty it returns an
        /// empty string.
        /// </summary>
        public string GenerateInlineStyle()
        {
            var style = new StringBuilder();
            if (!string.IsNullOrEmpty(MaxWidth)) style.Append($"max-width:{MaxWidth};");
            if (!string.IsNullOrEmpty(Width)) style.Append($"width:{Width};");
            if (!string.IsNullOrEmpty(MaxHeight)) style.Append($"max-height:{MaxHeight};");
            if (!string.IsNullOrEmpty(Height)) style.Append($"height:{Height};");

            if (!string.IsNullOrEmpty(Padding)) style.Append($"padding:{Padding};");
            if (!string.IsNullOrEmpty(Margin)) style.Append($"margin:{Margin};");

            return style.ToString();
        }

        /// <summary>
        /// The style is recomputed on every render, so a parameter change reaches the markup on the
        /// next render. The fixed sequence numbers let the diff match the same div each time.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "style", GenerateInlineStyle());
            __builder.AddContent(2, ChildContent);
            __builder.CloseElement();
        }
    }
    /// <summary>
    /// Hosts the editor created by the ProseMirror calls of MarkdownEditorJS. The outer div carries
    /// the inline style and classes, and the inner div is the element the script editor is attached
    /// to.
    /// </summary>
    [InlineStyleParameters]
    public class ProseMirrorEditor : ComponentBase, IInlineStyleParameters, IAsyncDisposable
    {

        [Parameter]
        public string? Width { get; set; }

        [Parameter]
        public string? MaxHeight { get; set; }

        [Parameter]
        public string? Height { get; set; }

        [Parameter]
        public string? Padding { get; set; }

        [Parameter]
        public string? Margin { get; set; }
        [Parameter]
        public string? CssClasses { get; set; }
        [Parameter]
        public string? MaxWidth { get; set; } = "100%";

        /// <summary>
        /// Sent to the script editor only once, on the first render; later changes to this
        /// parameter are not passed on.
        /// </summary>
        [Parameter]
        public string Content { get; set; } = string.Empty;
        /// <summary>
        /// Null until first-render initialization finishes; after that it is passed back for
        /// content reads and release.
        /// </summary>
        private IJSObjectReference? proseMirrorEditor;
        [Inject]
        private IJSRuntime? JSRuntime { get; set; }
        /// <summary>
        /// Created in OnInitialized from the injected runtime and owns this component's imported
        /// module.
        /// </summary>
        private MarkdownEditorJS? MarkdownEditor { get; set; }
        /// <summary>
        /// Assigned by the element capture in BuildRenderTree, so it holds the inner div only once
        /// a render has been applied, which is when OnAfterRenderAsync runs.
        /// </summary>
        private ElementReference editorReference { get; set; }
        protected override void OnInitialized()
        {
            // Injected services are assigned before initialization, so JSRuntime is already set
            // here.
            MarkdownEditor = new MarkdownEditorJS(JSRuntime!);
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The editor is created only once; later renders keep the handle stored on this first
            // pass.
            if (firstRender)
            {
                proseMirrorEditor = await MarkdownEditor!.InitializeProseMirrorEditor(editorReference, Content).ConfigureAwait(false);
            }

        }
        /// <summary>
        /// Asks the script editor for its current text through the module, using the handle stored
        /// on the first render.
        /// </summary>
        public async ValueTask<string> GetContent()
        {
            return await MarkdownEditor!.GetContentProseMirrorEditor(proseMirrorEditor!).ConfigureAwait(false);
        }
        /// <summary>
        /// Releases the script-side editor handle and the imported module when the component is
        /// removed from the page.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (MarkdownEditor != null)
            {
                // The handle may still be null if the first render never finished;
                // MarkdownEditorJS skips a null handle and still releases the module.
                await MarkdownEditor.DisposeAsync(proseMirrorEditor).ConfigureAwait(false);
            }
        }
        public string GenerateInlineStyle()
        {
            var style = new StringBuilder();
            if (!string.IsNullOrEmpty(MaxWidth)) style.Append($"max-width:{MaxWidth};");
            if (!string.IsNullOrEmpty(Width)) style.Append($"width:{Width};");
            if (!string.IsNullOrEmpty(MaxHeight)) style.Append($"max-height:{MaxHeight};");
            if (!string.IsNullOrEmpty(Height)) style.Append($"height:{Height};");

            if (!string.IsNullOrEmpty(Padding)) style.Append($"padding:{Padding};");
            if (!string.IsNullOrEmpty(Margin)) style.Append($"margin:{Margin};");

            return style.ToString();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "style", GenerateInlineStyle());
            // The class value always begins with editor-container; a null CssClasses leaves only a
            // trailing space after it.
            __builder.AddAttribute(2, "class", $"editor-container {CssClasses}");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "editor");
            // Stores the inner div's reference when the render is applied, which is what
            // OnAfterRenderAsync later hands to the script editor.
            __builder.AddElementReferenceCapture(5, __value => { editorReference = __value; });
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
    /// <summary>
    /// Follows the same structure as ProseMirrorEditor but uses the Quill calls of
    /// MarkdownEditorJS.
    /// </summary>
    [InlineStyleParameters]
    public class QuillJSEditor : ComponentBase, IInlineStyleParameters, IAsyncDisposable
    {

        [Parameter]
        public string? Width { get; set; }

        [Parameter]
        public string? MaxHeight { get; set; }

        [Parameter]
        public string? Height { get; set; }

        [Parameter]
        public string? Padding { get; set; }

        [Parameter]
        public string? Margin { get; set; }
        [Parameter]
        public string? CssClasses { get; set; }
        [Parameter]
        public string? MaxWidth { get; set; } = "100%";

        [Parameter]
        public string Content { get; set; } = string.Empty;
        private IJSObjectReference? quillEditor;
        [Inject]
        private IJSRuntime? JSRuntime { get; set; }
        private MarkdownEditorJS? MarkdownEditor { get; set; }
        private ElementReference editorReference { get; set; }
        protected override void OnInitialized()
        {
            MarkdownEditor = new MarkdownEditorJS(JSRuntime!);
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The element reference is valid here because this runs after the first render has
                // been applied.
                quillEditor = await MarkdownEditor!.InitializeQuillEditor(editorReference, Content).ConfigureAwait(false);
            }

        }
        public async ValueTask<string> GetContent()
        {
            // Reads the text through the Quill handle stored on the first render.
            return await MarkdownEditor!.GetContentQuillEditor(quillEditor!).ConfigureAwait(false);
        }
        /// <summary>
        /// Releases the script-side editor handle and the imported module when the component is
        /// removed from the page.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (MarkdownEditor != null)
            {
                // Releases the Quill handle, if there is one, and then the module.
                await MarkdownEditor.DisposeAsync(quillEditor).ConfigureAwait(false);
            }
        }
        public string GenerateInlineStyle()
        {
            var style = new StringBuilder();
            if (!string.IsNullOrEmpty(MaxWidth)) style.Append($"max-width:{MaxWidth};");
            if (!string.IsNullOrEmpty(Width)) style.Append($"width:{Width};");
            if (!string.IsNullOrEmpty(MaxHeight)) style.Append($"max-height:{MaxHeight};");
            if (!string.IsNullOrEmpty(Height)) style.Append($"height:{Height};");

            if (!string.IsNullOrEmpty(Padding)) style.Append($"padding:{Padding};");
            if (!string.IsNullOrEmpty(Margin)) style.Append($"margin:{Margin};");

            return style.ToString();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "style", GenerateInlineStyle());
            // A null CssClasses yields "editor-container " with a trailing space.
            __builder.AddAttribute(2, "class", $"editor-container {CssClasses}");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "editor");
            __builder.AddElementReferenceCapture(5, __value => { editorReference = __value; });
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
    /// <summary>
    /// Follows the same structure as the other editors but uses the Toast UI calls of
    /// MarkdownEditorJS.
    /// </summary>
    [InlineStyleParameters]
    public class ToastUIEditor : ComponentBase, IInlineStyleParameters, IAsyncDisposable
    {

        [Parameter]
        public string? Width { get; set; }

        [Parameter]
        public string? MaxHeight { get; set; }

        [Parameter]
        public string? Height { get; set; }

        [Parameter]
        public string? Padding { get; set; }

        [Parameter]
        public string? Margin { get; set; }
        [Parameter]
        public string? CssClasses { get; set; }
        [Parameter]
        public string? MaxWidth { get; set; } = "100%";

        [Parameter]
        public string Content { get; set; } = string.Empty;
        private IJSObjectReference? editorObject;
        [Inject]
        private IJSRuntime? JSRuntime { get; set; }
        private MarkdownEditorJS? MarkdownEditor { get; set; }
        private ElementReference editorReference { get; set; }
        protected override void OnInitialized()
        {
            MarkdownEditor = new MarkdownEditorJS(JSRuntime!);
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Creates the editor once from the captured element and the initial Content.
                editorObject = await MarkdownEditor!.InitializeToastUIEditor(editorReference, Content).ConfigureAwait(false);
            }

        }
        public async ValueTask<string> GetContent()
        {
            return await MarkdownEditor!.GetContentToastUIEditor(editorObject!).ConfigureAwait(false);
        }
        /// <summary>
        /// Releases the script-side editor handle and the imported module when the component is
        /// removed from the page.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (MarkdownEditor != null)
            {
                // If editorObject is still null, only the module is released.
                await MarkdownEditor.DisposeAsync(editorObject).ConfigureAwait(false);
            }
        }
        public string GenerateInlineStyle()
        {
            var style = new StringBuilder();
            if (!string.IsNullOrEmpty(MaxWidth)) style.Append($"max-width:{MaxWidth};");
            if (!string.IsNullOrEmpty(Width)) style.Append($"width:{Width};");
            if (!string.IsNullOrEmpty(MaxHeight)) style.Append($"max-height:{MaxHeight};");
            if (!string.IsNullOrEmpty(Height)) style.Append($"height:{Height};");

            if (!string.IsNullOrEmpty(Padding)) style.Append($"padding:{Padding};");
            if (!string.IsNullOrEmpty(Margin)) style.Append($"margin:{Margin};");

            return style.ToString();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "style", GenerateInlineStyle());
            __builder.AddAttribute(2, "class", $"editor-container {CssClasses}");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "editor");
            __builder.AddElementReferenceCapture(5, __value => { editorReference = __value; });
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
    /// <summary>
    /// Owns one imported script module, and every public method first awaits that module and then
    /// invokes a named export with the given arguments.
    /// </summary>
    internal class MarkdownEditorJS : IAsyncDisposable
    {
        /// <summary>
        /// Lazy means the import runs on the first call only, and every later call awaits the same
        /// task, so each instance imports the module at most once.
        /// </summary>
        private readonly Lazy<Task<IJSObjectReference>> jsModuleTask;

        public MarkdownEditorJS(IJSRuntime jsRuntime)
        {
            // The path is built from this assembly's name: an assembly named Lib gives
            // ./_content/Lib/dist/js/JSInteropAdapter.bundle.js, which is the static web asset
            // path for a component library.
            jsModuleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
               "import", "./_content/" + GetType().Assembly.GetName().Name + "/dist/js/JSInteropAdapter.bundle.js").AsTask());
        }

        /// <summary>
        /// Returns the handle produced by initQuillEditor, which callers keep for content reads and
        /// for release.
        /// </summary>
        public async ValueTask<IJSObjectReference> InitializeQuillEditor(ElementReference editorReference, string content, CancellationToken cancellationToken = default)
        {
            var module = await jsModuleTask.Value.ConfigureAwait(false);
            return await module.InvokeAsync<IJSObjectReference>("initQuillEditor", cancellationToken, editorReference, content).ConfigureAwait(false);
        }
        /// <summary>
        /// Passes the handle back to the module, which returns the editor's text as a string.
        /// </summary>
        public async ValueTask<string> GetContentQuillEditor(IJSObjectReference quillObject, CancellationToken cancellationToken = default)
        {
            var module = await jsModuleTask.Value.ConfigureAwait(false);
            return await module.InvokeAsync<string>("getContentQuillEditor", cancellationToken, quillObject).ConfigureAwait(false);
        }
        /// <summary>
        /// Same pattern as the Quill initializer, but calls initProseMirrorEditor.
        /// </summary>
        public async ValueTask<IJSObjectReference> InitializeProseMirrorEditor(ElementReference editorReference, string content, CancellationToken cancellationToken = default)
        {
            var module = await jsModuleTask.Value.ConfigureAwait(false);
            return await module.InvokeAsync<IJSObjectReference>("initProseMirrorEditor", cancellationToken, editorReference, content).ConfigureAwait(false);
        }
        public async ValueTask<string> GetContentProseMirrorEditor(IJSObjectReference editorObject, CancellationToken cancellationToken = default)
        {
            var module = await jsModuleTask.Value.ConfigureAwait(false);
            return await module.InvokeAsync<string>("getContentProseMirrorEditor", cancellationToken, editorObject).ConfigureAwait(false);
        }
        /// <summary>
        /// Same pattern as the Quill initializer, but calls initToastUIEditor.
        /// </summary>
        public async ValueTask<IJSObjectReference> InitializeToastUIEditor(ElementReference editorReference, string content, CancellationToken cancellationToken = default)
        {
            var module = await jsModuleTask.Value.ConfigureAwait(false);
            return await module.InvokeAsync<IJSObjectReference>("initToastUIEditor", cancellationToken, editorReference, content).ConfigureAwait(false);
        }
        public async ValueTask<string> GetContentToastUIEditor(IJSObjectReference editorObject, CancellationToken cancellationToken = default)
        {
            var module = await jsModuleTask.Value.ConfigureAwait(false);
            return await module.InvokeAsync<string>("getContentToastUIEditor", cancellationToken, editorObject).ConfigureAwait(false);
        }
        /// <summary>
        /// Releases an editor handle that this module returned, if there is one, then the module. A
        /// closed circuit has already taken both with it.
        /// </summary>
        public async ValueTask DisposeAsync(IJSObjectReference? editorObject)
        {
            try
            {
                // A null handle is skipped, so release still works when the editor was never
                // created.
                if (editorObject != null)
                {
                    await editorObject.DisposeAsync().ConfigureAwait(false);
                }
                // Releasing the module happens after the handle. Exceptions other than
                // JSDisconnectedException pass on to the caller.
                await DisposeAsync().ConfigureAwait(false);
            }
            catch (JSDisconnectedException)
            {
                // The page has closed its circuit, and the script-side objects went with it.
            }
        }
        /// <summary>
        /// If no call ever created the module, nothing is imported here. Otherwise it awaits the
        /// import, which may still be pending, and disposes the module.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (jsModuleTask.IsValueCreated)
            {
                var module = await jsModuleTask.Value.ConfigureAwait(false);
                await module.DisposeAsync().ConfigureAwait(false);
            }

            GC.SuppressFinalize(this);
        }
    }
}

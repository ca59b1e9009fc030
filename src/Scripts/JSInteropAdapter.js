// The ES module that MarkdownEditorJS imports from _content/Substantive.Blazor.Experimental/dist/js/.
// Each init mounts an editor in the element the component captured and returns the editor object,
// which Blazor keeps as an IJSObjectReference and hands back to the matching get.
import { EditorState } from "prosemirror-state";
import { EditorView } from "prosemirror-view";
import { schema, defaultMarkdownParser, defaultMarkdownSerializer } from "prosemirror-markdown";
import { exampleSetup } from "prosemirror-example-setup";
import Quill from "quill";
import Editor from "@toast-ui/editor";

import "prosemirror-view/style/prosemirror.css";
import "prosemirror-menu/style/menu.css";
import "prosemirror-example-setup/style/style.css";
import "quill/dist/quill.snow.css";
import "@toast-ui/editor/dist/toastui-editor.css";

export function initProseMirrorEditor(element, content) {
    const state = EditorState.create({
        doc: defaultMarkdownParser.parse(content),
        plugins: exampleSetup({ schema })
    });
    return new EditorView(element, { state });
}

export function getContentProseMirrorEditor(view) {
    return defaultMarkdownSerializer.serialize(view.state.doc);
}

export function initQuillEditor(element, content) {
    // Quill puts its toolbar before the element it mounts in: a child keeps both inside the component.
    const quill = new Quill(element.appendChild(document.createElement("div")), { theme: "snow" });
    quill.setText(content);
    return quill;
}

export function getContentQuillEditor(quill) {
    return quill.getText();
}

export function initToastUIEditor(element, content) {
    return new Editor({ el: element, initialValue: content });
}

export function getContentToastUIEditor(editor) {
    return editor.getMarkdown();
}

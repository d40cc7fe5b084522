// Stand-in for Telerik UI for Blazor, written from the library's callers (not from the maker's code or docs).
// The tools are plain objects: the stand-in editor has no toolbar, so nothing renders them.
using Telerik.Blazor.Components;

namespace Telerik.Blazor.Components.Editor;

public class Bold : IEditorTool { }
public class Italic : IEditorTool { }
public class Underline : IEditorTool { }
public class AlignLeft : IEditorTool { }
public class AlignCenter : IEditorTool { }
public class AlignRight : IEditorTool { }
public class UnorderedList : IEditorTool { }
public class CreateLink : IEditorTool { }
public class Unlink : IEditorTool { }
public class InsertImage : IEditorTool { }
public class InsertTable : IEditorTool { }
public class AddRowBefore : IEditorTool { }
public class AddRowAfter : IEditorTool { }
public class MergeCells : IEditorTool { }
public class SplitCell : IEditorTool { }
public class Format : IEditorTool { }
public class FontSize : IEditorTool { }
public class FontFamily : IEditorTool { }

/// <summary>A group of tools shown together.</summary>
public class EditorButtonGroup : IEditorTool
{
    private readonly IEditorTool[] _tools;

    public EditorButtonGroup(params IEditorTool[] tools)
    {
        _tools = tools ?? Array.Empty<IEditorTool>();
    }
}

/// <summary>Predefined tool lists.</summary>
public static class EditorToolSets
{
    /// <summary>A fresh list of the common formatting tools.</summary>
    public static List<IEditorTool> Default => new()
    {
        new EditorButtonGroup(new Bold(), new Italic(), new Underline()),
        new Format(),
        new FontFamily(),
        new FontSize(),
        new EditorButtonGroup(new AlignLeft(), new AlignCenter(), new AlignRight()),
        new UnorderedList(),
        new EditorButtonGroup(new CreateLink(), new Unlink(), new InsertImage()),
        new InsertTable(),
        new EditorButtonGroup(new AddRowBefore(), new AddRowAfter(), new MergeCells(), new SplitCell()),
    };
}

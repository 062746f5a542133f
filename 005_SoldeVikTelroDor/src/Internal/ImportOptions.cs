/*
 * Mutable set of import settings: an input data source, whether to use its selection, a filter
 * expression, and an output workspace, name and path. Every property is a plain get/set with no
 * validation or defaults beyond null and false.
 */
namespace SoldeVik.TelroDor.Internal;

internal class ImportOptions
{
    private DataSource folderSpec;
    private bool useInputSelection;
    private string fileFilter;
    private string folderLabel;

    /// <summary>
    /// Backed by the folderSpec field; any value, including null, is stored as given.
    /// </summary>
    public DataSource InputLayer { 
        get { 
            return folderSpec; 
        } 
        set { 
            folderSpec = value; 
        } 
    }

    public bool UseInputSelection {
        get { 
            return useInputSelection; 
        }
        set { 
            useInputSelection = value; 
        }
    }
    public string FilterExpression {
        get { 
            return fileFilter; }
        set { 
            fileFilter = value; 
        }
    }
    public string OutputWorkspace { get; set; }

    public string OutputName { get; set; }

    /// <summary>
    /// Reads and writes folderLabel on its own; nothing here combines it with OutputWorkspace or
    /// OutputName.
    /// </summary>
    public string OutputPath {
        get { 
            return folderLabel; }
        set { 
            folderLabel = value; }
    }
}

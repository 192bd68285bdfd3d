/// <summary>
/// A mutable value that pairs a load stage with the edit field that failed. Callers fill a default
/// instance through the setters, and ToString joins the two as "stage|field".
/// </summary>
public struct ConfigurationError
{
    private LoadCommandStage stage;
    private EditFieldNames editFieldName;

    public LoadCommandStage GetCategory()
    {
        return stage;
    }

    public void SetCategory(LoadCommandStage value)
    {
        stage = value;
    }

    public EditFieldNames GetOption()
    {
        return editFieldName;
    }

    public void SetOption(EditFieldNames value)
    {
        editFieldName = value;
    }

    public override string ToString()
    {
        return $"{GetCategory()}|{GetOption()}";
    }
}

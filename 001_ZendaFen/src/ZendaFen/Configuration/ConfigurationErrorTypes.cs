public enum LoadCommandStage
{
}

public enum EditFieldNames
{
}

namespace DorlaBex.Shared.Enums;

/// <summary>
/// Node types of the PDM project tree (ccnodetypeid), as the node lists compare them.
/// </summary>
public enum ECCNodeType
{
    Wastebasket = 1200,
    PDMRoot = 1201,
    COOLRoot = 1202,
    FullListDefinition = 1203,
    FileCategoryDefinition = 1204,
    CreateNewFilesHolder = 1205,
    WriteNewFileDefinition = 1206,
    EmailHolder = 1207,
    NodeHolder = 1208
}

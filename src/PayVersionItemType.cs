/// <summary>
/// LiBaoBai is zero, so an unset value means LiBaoBai.
/// </summary>
public enum PayVersionItemType
{
    //礼包白
    LiBaoBai,
    //礼包黑
    LiBaoHei,
    //审核
    ShenHe
}

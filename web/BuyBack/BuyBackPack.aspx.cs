/// <summary>
/// 按供应商退货单（配件）：/BuyBack/BuyBackPack.aspx?ProcType=3[&amp;ID=单据ID]，与原料退货单 BuyBack_BuyBackMaster 相同
/// </summary>
public class BuyBack_BuyBackPack : BuyBack_BuyBackMaster
{
}

using System.ComponentModel;

namespace TorlaVex.AccountPay.Enum;

/// <summary>
/// 抬头类型
/// </summary>
public enum InvoiceHeadUpType
{
    /// <summary>
    /// 个人
    /// </summary>
    [Description("个人")]
    Personal = 0,
    /// <summary>
    /// 单位
    /// </summary>
    [Description("单位")]
    Company = 1,
}

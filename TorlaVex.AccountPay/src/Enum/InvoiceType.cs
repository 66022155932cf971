using System.ComponentModel;

namespace TorlaVex.AccountPay.Enum;

/// <summary>
/// The Description text is the label shown for each type. The SpecialTicket member is described as
/// the electronic general invoice.
/// </summary>
public enum InvoiceType
{
    /// <summary>
    /// 增值税普通发票
    /// </summary>
    [Description("增值税普通发票")]
    GeneralTicket,
    /// <summary>
    /// 增值税普通发票(电子)
    /// </summary>
    [Description("增值税电子普通发票")]
    SpecialTicket,
}

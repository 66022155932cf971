namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Sandbox policies (FPDF_POLICY_*).
    /// </summary>
    public enum SandboxPolicies
    {
        MachinetimeAccess = 0
    }
}

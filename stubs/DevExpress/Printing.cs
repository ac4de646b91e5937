// Stand-in for DevExpress printing (DevExpress.XtraPrinting), not the real product.
namespace DevExpress.XtraPrinting
{
    public class PrintOptions { }
}

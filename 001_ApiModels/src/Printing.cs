/*
 * Printer settings and the result of a print request. PrintResponseModel pairs a PrinterModel with
 * a copy count and the URL of the file to print.
 */
namespace Api.Models
{
    public class PrinterModel
    {
        public System.Guid Id { get; set; }
        public System.Guid StoreId { get; set; }
        public string Name { get; set; }
        public string Ip { get; set; }
        /// <summary>
        /// Held as text, not as a number.
        /// </summary>
        public string Port { get; set; }
        public int HardMarginX { get; set; }
        public int HardMarginY { get; set; }
        public int PaperWidth { get; set; }
        public OrganizationModel Organization { get; set; }
    }

    public class PrintResponseModel
    {
        public PrinterModel Printer { get; set; }
        public int Copies { get; set; }
        public string FileUrl { get; set; }
    }
}

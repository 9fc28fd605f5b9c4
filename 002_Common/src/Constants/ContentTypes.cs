/*
 * Collects MIME type strings for text, XML, CSV, PDF, ZIP, common image and video formats, plus
 * address-related enums whose first member is zero.
 */
namespace Common.Constants {
    public static class ContentTypes {
        public const string text_plain = "text/plain";
        public const string text_xml = "text/xml";
        public const string text_csv = "text/csv";
        public const string application_pdf = "application/pdf";
        public const string application_zip = "application/zip";
        /// <summary>
        /// Both image/jpg and image/jpeg are kept as separate constants, so code comparing content
        /// types must check each one.
        /// </summary>
        public const string image_jpg = "image/jpg";
        public const string image_jpeg = "image/jpeg";
        public const string image_png = "image/png";
        public const string video_avi = "video/avi";
        public const string video_mpeg = "video/mpeg";
        public const string video_mp4 = "video/mp4";
    }
    public enum EdmBilanzErzUebergabe {
        WennGewerblich = 0,
        Ja = 1,
        Nein = 2,
    }
    public enum EnAdressStatus {
        NichtGesperrt = 0,
        Gesperrt = 1,
        Inaktiv = 2,
    }
    public enum EnAdresstyp {
        NichtAusgewaehlt = 0,
        privat = 1,
        gewerblich = 2,
    }
}

/*
 * Field-only records for a job result. DatevJobData keeps its values as strings, while
 * validation_details is typed object and so accepts any shape. DatevJobValidationData lists
 * affected elements, each naming an element and a reason.
 */
using DavidHelperUtil;

namespace Common
{
    public class DatevJobData
    {
        public string id;
        public string filename;
        public string client_application_display_name;
        public string client_application_vendor;
        public string client_application_version;
        public string reference_id;
        public string result;
        public string timestamp;
        public object validation_details;
    }

    public class DatevJobValidationData
    {
        public string type;
        public string title;
        public string detail;
        public DatevJobValidationElementData[] affected_elements;
    }

    public class DatevJobValidationElementData
    {
        public string name;
        public string reason;
    }

}

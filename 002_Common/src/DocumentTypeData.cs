/*
 * Value type holding a document type's name, category and debit/credit identifier, all set by its
 * single constructor.
 */
namespace Common
{
    public struct DocumentTypeData
    {
        public string name;
        public string category;
        public string debitCreditIdentifier;

        public DocumentTypeData(string name, string category, string debitCreditIdentifier)
        {
            this.name = name;
            this.category = category;
            this.debitCreditIdentifier = debitCreditIdentifier;
        }
    }
}

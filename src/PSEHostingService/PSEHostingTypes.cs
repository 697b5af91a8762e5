namespace BRITEVEX.AdminPasarelas.PSEHostingService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public class PSEHostingField {
        
        private string nameField;
        
        private object valueField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public object Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.achcolombia.com.co/PSEHostingWS")]
    public class PSEHostingCreditCardInformationReturn {
        
        private PSEHostingTransactionInformationReturnCode returnCodeField;
        
        private string errorMessageField;
        
        private PSEHostingTransactionState stateField;
        
        private string paymentIDField;
        
        private decimal amountField;
        
        private decimal vATAmountField;
        
        private string paymentDescriptionField;
        
        private string creditCardCUSField;
        
        private string providerCodeField;
        
        private string providerNameField;
        
        private string authorizationOrErrorCodeField;
        
        private string cardtypeField;
        
        private string reference1Field;
        
        private string reference2Field;
        
        private string reference3Field;
        
        private System.DateTime solicitedDateField;
        
        /// <remarks/>
        public PSEHostingTransactionInformationReturnCode ReturnCode {
            get {
                return this.returnCodeField;
            }
            set {
                this.returnCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        /// <remarks/>
        public PSEHostingTransactionState State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public string PaymentID {
            get {
                return this.paymentIDField;
            }
            set {
                this.paymentIDField = value;
            }
        }
        
        /// <remarks/>
        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        public decimal VATAmount {
            get {
                return this.vATAmountField;
            }
            set {
                this.vATAmountField = value;
            }
        }
        
        /// <remarks/>
        public string PaymentDescription {
            get {
                return this.paymentDescriptionField;
            }
            set {
                this.paymentDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string CreditCardCUS {
            get {
                return this.creditCardCUSField;
            }
            set {
                this.creditCardCUSField = value;
            }
        }
        
        /// <remarks/>
        public string ProviderCode {
            get {
                return this.providerCodeField;
            }
            set {
                this.providerCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ProviderName {
            get {
                return this.providerNameField;
            }
            set {
                this.providerNameField = value;
            }
        }
        
        /// <remarks/>
        public string AuthorizationOrErrorCode {
            get {
                return this.authorizationOrErrorCodeField;
            }
            set {
                this.authorizationOrErrorCodeField = value;
            }
        }
        
        /// <remarks/>
        public string Cardtype {
            get {
                return this.cardtypeField;
            }
            set {
                this.cardtypeField = value;
            }
        }
        
        /// <remarks/>
        public string Reference1 {
            get {
                return this.reference1Field;
            }
            set {
                this.reference1Field = value;
            }
        }
        
        /// <remarks/>
        public string Reference2 {
            get {
                return this.reference2Field;
            }
            set {
                this.reference2Field = value;
            }
        }
        
        /// <remarks/>
        public string Reference3 {
            get {
                return this.reference3Field;
            }
            set {
                this.reference3Field = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime SolicitedDate {
            get {
                return this.solicitedDateField;
            }
            set {
                this.solicitedDateField = value;
            }
        }
    }
}

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Runtime.Serialization;
#pragma warning disable 1591

namespace Jalbeno.Dispo.Payment.Export.LBVBWOneTimePaymentWebservice {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="")]
    public class verarbeitenDUZMeldungen2RequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-DSTST", Order=0)]
        public decimal _17UPPODSTST;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BELEGART", Order=1)]
        public decimal _17UPPOBELEGART;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-PERSONAL_", Order=2)]
        public decimal _17UPPOPERSONAL_;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-ZU-DATUM", Order=3)]
        public decimal _17UPPOZUDATUM;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-SCHL", EmitDefaultValue=false, Order=4)]
        public string _17UPPOSCHL;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-STUNDEN", Order=5)]
        public decimal _17UPPOSTUNDEN;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BETRAG", Order=6)]
        public decimal _17UPPOBETRAG;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-STUECKZAHL", Order=7)]
        public decimal _17UPPOSTUECKZAHL;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-STD-SATZ", Order=8)]
        public decimal _17UPPOSTDSATZ;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-ANTEIL-TAGESGAGE", Order=9)]
        public decimal _17UPPOANTEILTAGESGAGE;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-ANZ-SOND-VERG", Order=10)]
        public decimal _17UPPOANZSONDVERG;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-KAPITEL", EmitDefaultValue=false, Order=11)]
        public string _17UPPOBUKAPITEL;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-TITEL", EmitDefaultValue=false, Order=12)]
        public string _17UPPOBUTITEL;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-PZ", EmitDefaultValue=false, Order=13)]
        public string _17UPPOBUPZ;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-DSTST", EmitDefaultValue=false, Order=14)]
        public string _17UPPOBUDSTST;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-UG", EmitDefaultValue=false, Order=15)]
        public string _17UPPOBUUG;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-REST", EmitDefaultValue=false, Order=16)]
        public string _17UPPOBUREST;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-FUNKTION", EmitDefaultValue=false, Order=17)]
        public string _17UPPOBUFUNKTION;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-KOSTENSTELLE", EmitDefaultValue=false, Order=18)]
        public string _17UPPOBUKOSTENSTELLE;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-KZ-ALTVERST", EmitDefaultValue=false, Order=19)]
        public string _17UPPOKZALTVERST;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-MILOG", EmitDefaultValue=false, Order=20)]
        public string _17UPPOMILOG;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-OUT-RC", Order=21)]
        public decimal _17UPPOOUTRC;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-OUT-RC-TEXT", EmitDefaultValue=false, Order=22)]
        public string _17UPPOOUTRCTEXT;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-OUT-ABRMO", Order=23)]
        public decimal _17UPPOOUTABRMO;
        
        public verarbeitenDUZMeldungen2RequestBody() {
        }
        
        public verarbeitenDUZMeldungen2RequestBody(decimal _17UPPODSTST, decimal _17UPPOBELEGART, decimal _17UPPOPERSONAL_, decimal _17UPPOZUDATUM, string _17UPPOSCHL, decimal _17UPPOSTUNDEN, decimal _17UPPOBETRAG, decimal _17UPPOSTUECKZAHL, decimal _17UPPOSTDSATZ, decimal _17UPPOANTEILTAGESGAGE, decimal _17UPPOANZSONDVERG, string _17UPPOBUKAPITEL, string _17UPPOBUTITEL, string _17UPPOBUPZ, string _17UPPOBUDSTST, string _17UPPOBUUG, string _17UPPOBUREST, string _17UPPOBUFUNKTION, string _17UPPOBUKOSTENSTELLE, string _17UPPOKZALTVERST, string _17UPPOMILOG, decimal _17UPPOOUTRC, string _17UPPOOUTRCTEXT, decimal _17UPPOOUTABRMO) {
            this._17UPPODSTST = _17UPPODSTST;
            this._17UPPOBELEGART = _17UPPOBELEGART;
            this._17UPPOPERSONAL_ = _17UPPOPERSONAL_;
            this._17UPPOZUDATUM = _17UPPOZUDATUM;
            this._17UPPOSCHL = _17UPPOSCHL;
            this._17UPPOSTUNDEN = _17UPPOSTUNDEN;
            this._17UPPOBETRAG = _17UPPOBETRAG;
            this._17UPPOSTUECKZAHL = _17UPPOSTUECKZAHL;
            this._17UPPOSTDSATZ = _17UPPOSTDSATZ;
            this._17UPPOANTEILTAGESGAGE = _17UPPOANTEILTAGESGAGE;
            this._17UPPOANZSONDVERG = _17UPPOANZSONDVERG;
            this._17UPPOBUKAPITEL = _17UPPOBUKAPITEL;
            this._17UPPOBUTITEL = _17UPPOBUTITEL;
            this._17UPPOBUPZ = _17UPPOBUPZ;
            this._17UPPOBUDSTST = _17UPPOBUDSTST;
            this._17UPPOBUUG = _17UPPOBUUG;
            this._17UPPOBUREST = _17UPPOBUREST;
            this._17UPPOBUFUNKTION = _17UPPOBUFUNKTION;
            this._17UPPOBUKOSTENSTELLE = _17UPPOBUKOSTENSTELLE;
            this._17UPPOKZALTVERST = _17UPPOKZALTVERST;
            this._17UPPOMILOG = _17UPPOMILOG;
            this._17UPPOOUTRC = _17UPPOOUTRC;
            this._17UPPOOUTRCTEXT = _17UPPOOUTRCTEXT;
            this._17UPPOOUTABRMO = _17UPPOOUTABRMO;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class verarbeitenDUZMeldungen2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="verarbeitenDUZMeldungen2Response", Namespace="urn:com-softwareag-entirex-rpc:SYSTEM-Z17UPP2N", Order=0)]
        public Jalbeno.Dispo.Payment.Export.LBVBWOneTimePaymentWebservice.verarbeitenDUZMeldungen2ResponseBody Body;
        
        public verarbeitenDUZMeldungen2Response() {
        }
        
        public verarbeitenDUZMeldungen2Response(Jalbeno.Dispo.Payment.Export.LBVBWOneTimePaymentWebservice.verarbeitenDUZMeldungen2ResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="")]
    public class verarbeitenDUZMeldungen2ResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-DSTST", Order=0)]
        public decimal _17UPPODSTST;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BELEGART", Order=1)]
        public decimal _17UPPOBELEGART;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-PERSONAL_", Order=2)]
        public decimal _17UPPOPERSONAL_;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-ZU-DATUM", Order=3)]
        public decimal _17UPPOZUDATUM;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-SCHL", EmitDefaultValue=false, Order=4)]
        public string _17UPPOSCHL;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-STUNDEN", Order=5)]
        public decimal _17UPPOSTUNDEN;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BETRAG", Order=6)]
        public decimal _17UPPOBETRAG;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-STUECKZAHL", Order=7)]
        public decimal _17UPPOSTUECKZAHL;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-STD-SATZ", Order=8)]
        public decimal _17UPPOSTDSATZ;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-ANTEIL-TAGESGAGE", Order=9)]
        public decimal _17UPPOANTEILTAGESGAGE;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-ANZ-SOND-VERG", Order=10)]
        public decimal _17UPPOANZSONDVERG;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-KAPITEL", EmitDefaultValue=false, Order=11)]
        public string _17UPPOBUKAPITEL;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-TITEL", EmitDefaultValue=false, Order=12)]
        public string _17UPPOBUTITEL;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-PZ", EmitDefaultValue=false, Order=13)]
        public string _17UPPOBUPZ;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-DSTST", EmitDefaultValue=false, Order=14)]
        public string _17UPPOBUDSTST;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-UG", EmitDefaultValue=false, Order=15)]
        public string _17UPPOBUUG;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-REST", EmitDefaultValue=false, Order=16)]
        public string _17UPPOBUREST;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-FUNKTION", EmitDefaultValue=false, Order=17)]
        public string _17UPPOBUFUNKTION;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-BU-KOSTENSTELLE", EmitDefaultValue=false, Order=18)]
        public string _17UPPOBUKOSTENSTELLE;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-KZ-ALTVERST", EmitDefaultValue=false, Order=19)]
        public string _17UPPOKZALTVERST;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-MILOG", EmitDefaultValue=false, Order=20)]
        public string _17UPPOMILOG;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-OUT-RC", Order=21)]
        public decimal _17UPPOOUTRC;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-OUT-RC-TEXT", EmitDefaultValue=false, Order=22)]
        public string _17UPPOOUTRCTEXT;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="_17UPPO-OUT-ABRMO", Order=23)]
        public decimal _17UPPOOUTABRMO;
        
        public verarbeitenDUZMeldungen2ResponseBody() {
        }
        
        public verarbeitenDUZMeldungen2ResponseBody(decimal _17UPPODSTST, decimal _17UPPOBELEGART, decimal _17UPPOPERSONAL_, decimal _17UPPOZUDATUM, string _17UPPOSCHL, decimal _17UPPOSTUNDEN, decimal _17UPPOBETRAG, decimal _17UPPOSTUECKZAHL, decimal _17UPPOSTDSATZ, decimal _17UPPOANTEILTAGESGAGE, decimal _17UPPOANZSONDVERG, string _17UPPOBUKAPITEL, string _17UPPOBUTITEL, string _17UPPOBUPZ, string _17UPPOBUDSTST, string _17UPPOBUUG, string _17UPPOBUREST, string _17UPPOBUFUNKTION, string _17UPPOBUKOSTENSTELLE, string _17UPPOKZALTVERST, string _17UPPOMILOG, decimal _17UPPOOUTRC, string _17UPPOOUTRCTEXT, decimal _17UPPOOUTABRMO) {
            this._17UPPODSTST = _17UPPODSTST;
            this._17UPPOBELEGART = _17UPPOBELEGART;
            this._17UPPOPERSONAL_ = _17UPPOPERSONAL_;
            this._17UPPOZUDATUM = _17UPPOZUDATUM;
            this._17UPPOSCHL = _17UPPOSCHL;
            this._17UPPOSTUNDEN = _17UPPOSTUNDEN;
            this._17UPPOBETRAG = _17UPPOBETRAG;
            this._17UPPOSTUECKZAHL = _17UPPOSTUECKZAHL;
            this._17UPPOSTDSATZ = _17UPPOSTDSATZ;
            this._17UPPOANTEILTAGESGAGE = _17UPPOANTEILTAGESGAGE;
            this._17UPPOANZSONDVERG = _17UPPOANZSONDVERG;
            this._17UPPOBUKAPITEL = _17UPPOBUKAPITEL;
            this._17UPPOBUTITEL = _17UPPOBUTITEL;
            this._17UPPOBUPZ = _17UPPOBUPZ;
            this._17UPPOBUDSTST = _17UPPOBUDSTST;
            this._17UPPOBUUG = _17UPPOBUUG;
            this._17UPPOBUREST = _17UPPOBUREST;
            this._17UPPOBUFUNKTION = _17UPPOBUFUNKTION;
            this._17UPPOBUKOSTENSTELLE = _17UPPOBUKOSTENSTELLE;
            this._17UPPOKZALTVERST = _17UPPOKZALTVERST;
            this._17UPPOMILOG = _17UPPOMILOG;
            this._17UPPOOUTRC = _17UPPOOUTRC;
            this._17UPPOOUTRCTEXT = _17UPPOOUTRCTEXT;
            this._17UPPOOUTABRMO = _17UPPOOUTABRMO;
        }
    }
}

#pragma warning restore 1591

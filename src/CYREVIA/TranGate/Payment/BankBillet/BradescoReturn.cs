namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// Reply of the Bradesco online registration (the JSON inside the SOAP envelope).
    /// </summary>
    public class BradescoReturn
    {
        public string cdErro { get; set; }
    }
}

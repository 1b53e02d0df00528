// The start of the Library's batch jobs: the Windows service that ran them is not in the
// sources. Runs one named job once through the job's own start method, then ends: exit code 0, or
// 1 with the error printed. Usage: Services JOB [ARGS] (the README lists the jobs and arguments).
using System;
using System.Configuration;
using System.Globalization;
using System.Threading;
using CYREVIA.Mercury.Library.Class;

namespace Services
{
    public static class Program
    {
        /// <summary>
        /// Every failure, a usage error from Run included, reaches the catch: the whole exception
        /// (type, message, stack) goes to standard error and the exit code is 1. ApplyCulture runs
        /// inside the try, so a missing or unknown Culture setting also ends with 1.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                ApplyCulture();
                Run(args);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }
        }

        /// <summary>
        /// The jobs were written for pt-BR machines: they run, with the threads they start, in the
        /// Culture setting, as the site runs in its globalization culture (site/Web.config).
        /// </summary>
        public static void ApplyCulture()
        {
            CultureInfo lCulture = new CultureInfo(ConfigurationManager.AppSettings["Culture"]);
            // The Default* properties give the culture to threads that start later, such as those
            // the jobs start. A thread already running keeps its own culture, so the current
            // thread is set on the next line as well.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = lCulture;
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = lCulture;
        }

        /// <summary>
        /// The invariant culture makes numbers on the command line parse the same under any Culture
        /// setting. For example, "12.5" is 12.5, where a pt-BR parse would take '.' as a group
        /// separator.
        /// </summary>
        private static decimal Number(string pValue)
        {
            return decimal.Parse(pValue, CultureInfo.InvariantCulture);
        }

        private static void Run(string[] args)
        {
            // With no arguments the switch gets the empty string, which falls to default and
            // throws the usage error.
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "ProcessRechargeInfoToUser":
                    (args.Length > 1 ? new ProcessRechargeInfoToUser(args[1]) : new ProcessRechargeInfoToUser()).StartService();
                    break;
                case "ProcessReleaseOrder":
                    ProcessReleaseOrder lRelease;
                    // The count of arguments picks the constructor. Two means OD_ID; three means
                    // OD_ID and COM_ID; four means ROM_TRANID, ROM_SEQNBR and PRV_ID. Any other
                    // count throws.
                    if (args.Length == 2)
                        lRelease = new ProcessReleaseOrder(Number(args[1]));
                    else if (args.Length == 3)
                        lRelease = new ProcessReleaseOrder(Number(args[1]), Number(args[2]));
                    else if (args.Length == 4)
                        lRelease = new ProcessReleaseOrder(Number(args[1]), Number(args[2]), Number(args[3]));
                    else
                        throw new ArgumentException("ProcessReleaseOrder OD_ID | OD_ID COM_ID | ROM_TRANID ROM_SEQNBR PRV_ID");
                    lRelease.StartService();
                    break;
                // Both arguments must be given. With only one, the parameterless constructor runs
                // and that argument is ignored.
                case "OrderReleaseProcess":
                    (args.Length > 2 ? new OrderReleaseProcess(args[1], args[2]) : new OrderReleaseProcess()).StartService();
                    break;
                case "ProcessUsagePlanClosure":
                    (args.Length > 1 ? new ProcessUsagePlanClosure(args[1]) : new ProcessUsagePlanClosure()).StartService();
                    break;
                case "ProcessSendBillets":
                    ProcessSendBillets.ProcessBillets();
                    ProcessSendBillets.SendBillets();
                    break;
                case "ProcessEodDbSync":
                    EodDbSync.Run();
                    break;
                case "ProcessQRCodes":
                    // StartService returning false becomes an exception, so the exit code is 1.
                    if (!new ProcessQRCodes().StartService())
                        throw new InvalidOperationException("ProcessQRCodes: a run (RSRT_ID 21) is still open");
                    break;
                case "SendMails":
                    SendMails.Run();
                    break;
                case "PayOrderNoCard":
                    PayOrderNoCard.ProcessPayOrderNoCard();
                    break;
                case "EODGenerator":
                    // The throw expression accepts exactly one argument. The (int) cast truncates
                    // a fractional id toward zero, so "7.9" becomes scheduler 7.
                    EodJobs.Generate(args.Length == 2 ? (int)Number(args[1]) : throw new ArgumentException("EODGenerator SCH_ID"));
                    break;
                case "EODDistributor":
                    EodJobs.Distribute(args.Length == 2 ? (int)Number(args[1]) : throw new ArgumentException("EODDistributor SCH_ID"));
                    break;
                case "PosFiscalExport":
                    // Start, end and TP_ID are taken by position. With fewer than three arguments
                    // the indexing throws and Main reports exit code 1; extra arguments are
                    // ignored.
                    PosFiscal.Export(args[1], args[2], args[3]);
                    break;
                case "PosFiscalImport":
                    // Without a user argument the import runs as "SERVICES".
                    PosFiscal.Import(args.Length > 1 ? args[1] : "SERVICES");
                    break;
                case "GarvaRo":
                    GarvaRo.Run();
                    break;
                case "GenerateInvoice":
                    new GenerateInvoice().StartService();
                    break;
                case "ProcessDeliveryFileBank":
                    new ProcessDeliveryFileBank().StartService();
                    break;
                case "ProcessReceiveFileBank":
                    new ProcessReceiveFileBank().StartService();
                    break;
                case "ProcessReturnBankFile":
                    (args.Length > 1 ? new ProcessReturnBankFile(true, args[1]) : new ProcessReturnBankFile()).StartService();
                    break;
                default:
                    throw new ArgumentException("usage: Services JOB [ARGS]; unknown job '" + (args.Length > 0 ? args[0] : string.Empty) + "'");
            }
        }
    }
}

using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleções com as legendas dos modos de teclas POS.
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class Pos_PaymentModesCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="Pos_PaymentModesCollection"/> vazia
		/// </summary>
		public Pos_PaymentModesCollection () : base()
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="Pos_PaymentModesCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
		public Pos_PaymentModesCollection (int Page, int NumberofRegs, string Filter) : base (typeof (Pos_PaymentModes), NumberofRegs, Page, "SELECT PPM_CODE, PPM_SHORTDESC FROM POS_PAYMENTMODES " + Filter )
		{
		}
	}	
}

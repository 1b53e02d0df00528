/*
 * Converts a typed message to and from a byte frame. The frame is a 2-byte type, a 2-byte body
 * length, a 35-byte ASCII message ID, then the body. FromArray reads these fields at fixed offsets
 * and keeps the whole input in RawBody. ToArray writes the same four fields in the same order from
 * MessageType, Body and MessageID. It writes the ID at its encoded length, so only an ID of
 * exactly 35 ASCII characters puts the body at the offset FromArray reads.
 */
using System;
using System.IO;
using System.Text;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public class CreditProviderMessage
    {
        #region Enum

        /// <summary>
        /// Members take implicit values counting from 0 in declaration order, and the frame carries
        /// that number as an Int16, so inserting or reordering members changes the codes on the
        /// wire.
        /// </summary>
        public enum CreditProviderMessageType
        {
            Ping,
            PingResponse,
            CreditRequest,
            CreditResponse,
            Invalid,

            GetCardListRequest,
            GetCardListResponse,
            
            SendCardRequest,
            SendCardResponse,

            UpdatePurse,

            GetReadersRequest,
            GetReadersRespone,

            MifareTransaction,

            Personalization,

            M4U,

            MonetelOperation,

            QrCodeSale,
            
            AppPerso,
            
            AbtSale
        }

        #endregion Enum

        #region Variáveis Locais

        private CreditProviderMessageType _MessageType;
        private string _MessageID;
        private byte[] _RawBody;             // Buffer local para armazenar os dados do package
        private byte[] _Body;

        #endregion Variáveis Locais

        #region Propriedades

        public CreditProviderMessageType MessageType
        {
            get => _MessageType;
            set => _MessageType = value;
        }

        public string MessageID
        {
            get => _MessageID;
            set => _MessageID = value;
        }

        /// <summary>
        /// Set only by FromArray, to the complete input frame including its header; it stays null
        /// on messages built with the constructor.
        /// </summary>
        public byte[] RawBody
        {
            get => _RawBody;
            private set => _RawBody = value;
        }

        public byte[] Body
        {
            get => _Body;
            set => _Body = value;
        }

        #endregion Propriedades

        #region Construtor

        /// <summary>
        /// Inicialiaza o objeto, definindo os valores default para ele
        /// </summary>
        public CreditProviderMessage(CreditProviderMessageType pType) => _MessageType = pType;

        #endregion Construtor

        #region Métodos Publicos

        /// <summary>
        /// pData must hold at least 39 + length bytes. For a body length of 10, the body is copied
        /// from offsets 39 to 48.
        /// </summary>
        public static CreditProviderMessage FromArray(byte[] pData)
        {
            byte[] TCHBytes = new byte[2];

            Buffer.BlockCopy(pData, 0, TCHBytes, 0, 2);
            // The int.Parse of ToString only widens the Int16. Length values from 0x8000 up read
            // as negative, and the new byte[] below then throws.
            Int32 TCHType = int.Parse(BitConverter.ToInt16(TCHBytes, 0).ToString());

            Buffer.BlockCopy(pData, 2, TCHBytes, 0, 2);
            Int32 TCHLenght = int.Parse(BitConverter.ToInt16(TCHBytes, 0).ToString());

            TCHBytes = new byte[TCHLenght];
            // 39 is the header size: 2 type bytes + 2 length bytes + 35 ID bytes.
            Buffer.BlockCopy(pData, 39, TCHBytes, 0, TCHBytes.Length);

            //Montar o Package
            byte[] TCHMessageID = new byte[35];

            Buffer.BlockCopy(pData, 4, TCHMessageID, 0, TCHMessageID.Length);

            return new CreditProviderMessage((CreditProviderMessageType)TCHType)
            {
                _MessageID = Encoding.ASCII.GetString(TCHMessageID),

                _RawBody = pData,

                Body = TCHBytes
            };
        }

        /// <summary>
        /// Convert.ToInt16 throws when the body is longer than 32767 bytes, and
        /// Encoding.ASCII.GetBytes throws when MessageID is null.
        /// </summary>
        public byte[] ToArray()
        {
            byte[] TCHLenght = BitConverter.GetBytes(Convert.ToInt16(_Body.Length));
            byte[] TCHType = BitConverter.GetBytes(Convert.ToInt16(MessageType));
            byte[] TCHMessageID = Encoding.ASCII.GetBytes(MessageID);

            MemoryStream TCHMS = new MemoryStream();
            TCHMS.Write(TCHType, 0, TCHType.Length);
            TCHMS.Write(TCHLenght, 0, TCHLenght.Length);
            TCHMS.Write(TCHMessageID, 0, TCHMessageID.Length);
            TCHMS.Write(Body, 0, Body.Length);

            byte[] TCHBuffer = TCHMS.ToArray();
            TCHMS.Dispose();

            return TCHBuffer;
        }

        #endregion Métodos Publicos
    }
}

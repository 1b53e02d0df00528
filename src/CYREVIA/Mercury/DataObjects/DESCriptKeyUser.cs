using System;
using CYREVIA.Mercury.DataObjects.Base;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;

namespace CYREVIA.Mercury.DataObjects
{
    public static class DESCriptKeyUser
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TKeyUser
        {
                public UInt16 Sys_Id;
                public byte Iss_id;    //+2
                public int Usr_id;  //+1
                public byte UsrDoc_SeqNbr; //+4
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TKey
        {
            public byte lPos1;
            public byte lPos2;
            public byte lPos3;
            public byte lPos4;
            public byte lPos5;
            public byte lPos6;
            public byte lPos7;
            public byte lPos8;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TIV
        {
            public byte lPos1;
            public byte lPos2;
            public byte lPos3;
            public byte lPos4;
            public byte lPos5;
            public byte lPos6;
            public byte lPos7;
            public byte lPos8;
        };


    /// <summary>
    /// Converte uma struture em um array de bytes.
    /// </summary>
    /// <param name="obj">Obj:Objeto desejado em array de bytes.</param>
    /// <returns>Array de bytes.</returns>
    public static byte[] StructureToByteArray(Object obj)
    {
        int dwLength = Marshal.SizeOf(obj);
        byte[] arrbRetorno = new byte[dwLength];

        IntPtr pntData = Marshal.AllocHGlobal(dwLength);
        Marshal.StructureToPtr(obj, pntData, true);
        Marshal.Copy(pntData, arrbRetorno, 0, dwLength);
        Marshal.FreeHGlobal(pntData);

        return arrbRetorno;
    }


    public static string CalcKeyUser(UInt16 pSys_Id,byte pIss_id,int pUsr_id, byte pUsrDoc_SeqNbr)
    {

            string sCrypto = "";
            DESCriptKeyUser.TKey lKey = new DESCriptKeyUser.TKey();
			// a new random key for each user key, so that no one can compute a user's key from its ids
			byte[] lRandom = new byte[8];
			using (RandomNumberGenerator lRng = RandomNumberGenerator.Create()) lRng.GetBytes(lRandom);
			lKey.lPos1 = lRandom[0];	
			lKey.lPos2 = lRandom[1];	
			lKey.lPos3 = lRandom[2];	
			lKey.lPos4 = lRandom[3];	
			lKey.lPos5 = lRandom[4];	
			lKey.lPos6 = lRandom[5];	
			lKey.lPos7 = lRandom[6];	
			lKey.lPos8 = lRandom[7];	

            DESCriptKeyUser.TIV lIV = new DESCriptKeyUser.TIV();
            
            TKeyUser WPSKeyUser = new TKeyUser();
            WPSKeyUser.Sys_Id = pSys_Id;
            WPSKeyUser.Iss_id = pIss_id;
            WPSKeyUser.Usr_id = pUsr_id;
            WPSKeyUser.UsrDoc_SeqNbr = pUsrDoc_SeqNbr;


            byte[] myVet = DESCriptKeyUser.Encrypt(DESCriptKeyUser.StructureToByteArray(WPSKeyUser), DESCriptKeyUser.StructureToByteArray(lKey), DESCriptKeyUser.StructureToByteArray(lIV));

		    for (int i = 0; i < 8; i++)
		    {
                if (myVet[i].ToString("X").Length == 1)
                    sCrypto = sCrypto + "0" + myVet[i].ToString("X");
                else
                    sCrypto += myVet[i].ToString("X");

		    }

            return sCrypto;

    }


    /// <summary>
    /// Criptografa os dados informados, utilizando a Chave e IV.
    /// </summary>
    /// <param name="pData">pData:Dados em byte para criptografar</param>
    /// <param name="pKey">pKey:Chave para criptografar</param>
    /// <param name="pIV">pIV:IV Vetor de inicializacao para </param>
    /// <returns>retorna os dados criptografados.</returns>
    public static byte[] Encrypt(byte[] pData, byte[] pKey, byte[] pIV)
    {
        MemoryStream lMemoryStream = new MemoryStream(8);

        DESCryptoServiceProvider lDESCryptoServiceProvider = new DESCryptoServiceProvider();
        CryptoStream lCryptoStream = new CryptoStream(lMemoryStream, lDESCryptoServiceProvider.CreateEncryptor(pKey, pIV), CryptoStreamMode.Write);

        lCryptoStream.Write(pData, 0, pData.Length);
        lCryptoStream.FlushFinalBlock();

        byte[] retorno = new byte[(int)lMemoryStream.Position];
        lMemoryStream.Position = 0;

        lMemoryStream.Read(retorno, 0, retorno.Length);
        lCryptoStream.Close();

        return retorno;
    }
    /// <summary>
    /// Criptografa os dados informados, utilizando a Chave e IV.
    /// </summary>
    /// <param name="pData">pData:Dados em byte para criptografar</param>
    /// <param name="pKey">pKey:Chave para criptografar</param>
    /// <param name="pIV">pIV:IV Vetor de inicializacao para </param>
    /// <param name="pLength">pLenght:Quantidades de itens retornados.</param>
    /// <returns></returns>
    public static byte[] Encrypt(byte[] pData, byte[] pKey, byte[] pIV, Int32 pLength)
    {
        MemoryStream lMemoryStream = new MemoryStream(pLength);

        DESCryptoServiceProvider lDESCryptoServiceProvider = new DESCryptoServiceProvider();
        lDESCryptoServiceProvider.Padding = PaddingMode.Zeros;
        CryptoStream lCryptoStream = new CryptoStream(lMemoryStream, lDESCryptoServiceProvider.CreateEncryptor(pKey, pIV), CryptoStreamMode.Write);

        lCryptoStream.Write(pData, 0, pData.Length);
        lCryptoStream.FlushFinalBlock();

        byte[] retorno = new byte[(int)lMemoryStream.Position];
        lMemoryStream.Position = 0;

        lMemoryStream.Read(retorno, 0, retorno.Length);
        lCryptoStream.Close();

        return retorno;
    }
    }
}

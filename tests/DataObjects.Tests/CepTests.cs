/*
 * Checks CEPDatabase against a database that already holds known rows: looking up an address by
 * CEP, listing states and cities, searching streets by part of a name, and storing custom
 * addresses with Add. Both tests run on that shared database, so the expected values hold only
 * while those rows are there.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.CEP;
using Xunit;

namespace CYREVIA.Mercury.DataObjects.Tests
{
    /// <summary>CEPDatabase against the rows of db/008_cep.sql (instance "Mercury" of DataAccess.config).</summary>
    public class CepTests
    {
        [Fact]
        public void AddressesStatesCitiesAndStreetsAreLookedUp()
        {
            Address address = CEPDatabase.GetCustomAddress("01310100");
            Assert.Equal("01310100", address.CEP);
            Assert.Equal("AVENIDA PAULISTA 1000", address.ENDERECO);
            Assert.Equal("CONJUNTO 12", address.INFORMACAO_COMPLEMENTAR);
            Assert.Equal("BELA VISTA", address.BAIRRO);
            Assert.Equal("SAO PAULO", address.CIDADE);
            Assert.Equal("SP", address.UF);
            // A CEP with no row gives null rather than an exception.
            Assert.Null(CEPDatabase.GetCustomAddress("00000001"));
            Assert.Equal("AVENIDA PAULISTA 1000", CEPDatabase.GetAddress("01310100").ENDERECO);
            // A blank CEP also gives null, but a null CEP throws an Exception with this message.
            Assert.Null(CEPDatabase.GetCustomAddress(" "));
            Assert.Equal("Falha ao obter CEP", Assert.Throws<Exception>(() => CEPDatabase.GetCustomAddress(null)).Message);

            Assert.Equal(new List<string> { "RJ", "SP" }, CEPDatabase.GetStates());
            // The state is given in lower case and still finds the SP cities.
            Assert.Equal(new List<string> { "CAMPINAS", "SAO PAULO" }, CEPDatabase.GetCities("sp"));
            // "PAUL" matches part of the street name; each entry is the CEP, then " |", then the
            // street.
            Assert.Equal(new List<string> { "01310000 |AVENIDA PAULISTA" }, CEPDatabase.GetCepsByStreetName("PAUL", "SP", "SAO PAULO"));
        }

        [Fact]
        public void AddStoresACustomAddressInCapitalsAndReplacesItLater()
        {
            // "9" and seven zero-padded digits make an eight-digit CEP, e.g. Next gives 42, so the
            // CEP is "90000042". A random CEP keeps repeated runs from reusing the same custom
            // row.
            string cep = "9" + new Random().Next(0, 9999999).ToString("0000000");
            CEPDatabase.Add(cep, "rua d'avila", "rj", "centro", "rio de janeiro", "", "test");
            // A second Add with the same CEP; the checks below expect its values to be the ones
            // stored.
            CEPDatabase.Add(cep, "rua nova", "rj", "centro", "rio de janeiro", "fundos", "test");

            Address address = CEPDatabase.GetCustomAddress(cep);
            Assert.Equal("RUA NOVA", address.ENDERECO);
            Assert.Equal("FUNDOS", address.INFORMACAO_COMPLEMENTAR);
            Assert.Equal("RIO DE JANEIRO", address.CIDADE);
            // The >>CC_CEP marker is the parameter that AddParameter binds on the next line.
            SqlQuery count = new SqlQuery(CYREVIA.Mercury.CEP.Instance.CreateDatabase(), "SELECT COUNT(*) FROM CEPCADASTRO WHERE CC_CEP = >>CC_CEP");
            count.AddParameter("CC_CEP", cep);
            // Exactly one row means the second Add replaced the first. Converting to decimal keeps
            // the check independent of the numeric type the provider returns.
            Assert.Equal(1m, Convert.ToDecimal(count.ExecuteScalar()));
        }
    }
}

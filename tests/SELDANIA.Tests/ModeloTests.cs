/*
 * Tests model rules. Encryption must round-trip a password with GlobalData.EKey and reject plain
 * text. Persona and PlanAtencion codes turn into display text. Municipio, NCompleto, Descripcion
 * and Tprincipal are resolved against the static GlobalData lists. Two tests replace those lists
 * with small fixtures, which is why the class shares the GlobalData collection with the loading
 * tests.
 */
using System;
using System.Collections.Generic;
using SELDANIA.Model;
using SELDANIA.Util;
using Xunit;

namespace SELDANIA.Tests
{
    /// <summary>
    /// Reglas del modelo: cifrado de contraseñas y valores derivados que se buscan en GlobalData.
    /// </summary>
    [Collection("GlobalData")]
    public class ModeloTests
    {
        [Fact]
        public void Encryption_DescifraLoCifradoYRechazaTextoNoCifrado()
        {
            // The ciphertext must differ from the input and decrypt back to it with the same key.
            string cifrado = Encryption.Encrypt("clave segura", GlobalData.EKey);

            Assert.NotEqual("clave segura", cifrado);
            Assert.Equal("clave segura", Encryption.Decrypt(cifrado, GlobalData.EKey));
            // "Hola" was never encrypted, so Decrypt must throw; any exception type passes.
            Assert.ThrowsAny<Exception>(() => Encryption.Decrypt("Hola", GlobalData.EKey));
        }

        [Fact]
        public void Persona_sSexo()
        {
            // A Persona with no Sexo set gives an empty string.
            Assert.Equal("", new Persona().sSexo);
            Assert.Equal("HOMBRE", new Persona { Sexo = "M" }.sSexo);
            Assert.Equal("MUJER", new Persona { Sexo = "F" }.sSexo);
            Assert.Equal("INTERSEXUAL", new Persona { Sexo = "I" }.sSexo);
            // The comparison is case-sensitive: "m" is not taken as "M" and yields INTERSEXUAL.
            Assert.Equal("INTERSEXUAL", new Persona { Sexo = "m" }.sSexo);
        }

        [Fact]
        public void BusquedasEnGlobalData()
        {
            // Two departments that each have a municipio 1 show that Municipio matches on both
            // ids, so the person in (11, 1) gets BOGOTÁ, not MEDELLÍN.
            GlobalData.Departamentos = new List<Departamento> { new Departamento { IdDepartamento = 5, NombreDepartamento = "ANTIOQUIA" }, new Departamento { IdDepartamento = 11, NombreDepartamento = "BOGOTÁ" } };
            GlobalData.Municipios = new List<Municipio> { new Municipio { IdDepartamento = 5, IdMunicipio = 1, NombreMunicipio = "MEDELLÍN" }, new Municipio { IdDepartamento = 11, IdMunicipio = 1, NombreMunicipio = "BOGOTÁ" } };
            GlobalData.Personas = new List<Persona> { new Persona { IdPersona = 7, PrimerNombre = "ANA", SegundoNombre = " ", PrimerApellido = "RUIZ", SegundoApellido = "GIL", IdDepartamento = 11, IdMunicipio = 1 } };
            GlobalData.TipoAlertas = new List<TipoAlerta> { new TipoAlerta { IdTipoAlerta = 1, DescripcionTipoAlerta = "Persona sin plan" }, new TipoAlerta { IdTipoAlerta = 2, DescripcionTipoAlerta = "Plan familiar" } };

            Municipio municipio = GlobalData.Personas[0].Municipio;
            Assert.Equal("BOGOTÁ", municipio.NombreMunicipio);
            Assert.Equal(11, municipio.Departamento.IdDepartamento);
            // Department 76 has no municipio in the list, so the lookup gives null rather than
            // throwing.
            Assert.Null(new Persona { IdDepartamento = 76, IdMunicipio = 1 }.Municipio);

            Alerta alerta = new Alerta { IdPersona = 7, IdTipoAlerta = 2 };
            // The four names are joined with single spaces, so SegundoNombre " " leaves three
            // spaces between ANA and RUIZ.
            Assert.Equal("ANA   RUIZ GIL", alerta.NCompleto);
            Assert.Equal("Plan familiar", alerta.Descripcion);
            // Person 8 is not in Personas, so NCompleto throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => new Alerta { IdPersona = 8, IdTipoAlerta = 1 }.NCompleto);
        }

        [Fact]
        public void PlanAtencion_TipoPlanFullYLineaDeTrabajo()
        {
            Assert.Equal("Individual", new PlanAtencion { TipoPlan = "I" }.TipoPlanFull);
            Assert.Equal("Familiar", new PlanAtencion { TipoPlan = "F" }.TipoPlanFull);
            Assert.Equal("Comunitario", new PlanAtencion { TipoPlan = "C" }.TipoPlanFull);
            Assert.Equal("Grupal", new PlanAtencion { TipoPlan = "G" }.TipoPlanFull);

            GlobalData.NtraPrincipal = new List<NtrabajoPrincipal>
            {
                new NtrabajoPrincipal { idNtrabajo = "1", Modalidad = "I", Descripcion = "EMOCIONAL" },
                new NtrabajoPrincipal { idNtrabajo = "1", Modalidad = "C", Descripcion = "COMUNITARIO" },
                new NtrabajoPrincipal { idNtrabajo = null, Modalidad = null, Descripcion = "SIN MODALIDAD" }
            };
            // Un plan familiar usa las líneas de trabajo de la modalidad individual.
            Assert.Equal("EMOCIONAL", new PlanAtencion { TipoPlan = "F", NivelTrabajo = "1" }.Tprincipal.Descripcion);
            // A communal plan looks up its own modality "C" together with idNtrabajo equal to
            // NivelTrabajo.
            Assert.Equal("COMUNITARIO", new PlanAtencion { TipoPlan = "C", NivelTrabajo = "1" }.Tprincipal.Descripcion);
            // No entry has modality "G" with id "1", so Tprincipal is null; the entry with null
            // keys is not picked for it.
            Assert.Null(new PlanAtencion { TipoPlan = "G", NivelTrabajo = "1" }.Tprincipal);
        }
    }
}

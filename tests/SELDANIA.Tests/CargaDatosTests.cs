/*
 * Tests that GlobalData.Cargar fills its lists from the XML data shipped with IXVINIA and links
 * each PlanPersona and the user to the shared Persona and PlanAtencion instances. It also tests
 * that Cargar reads back files written the way the screens write them. Each test first loads from
 * the test's base directory. The last test then copies that Data folder to a temporary one,
 * changes lists in memory, serializes them there and reloads. The class is in the "GlobalData"
 * collection with ModeloTests, so xUnit does not run them in parallel over the same static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SELDANIA.Model;
using SELDANIA.Util;
using Xunit;

namespace SELDANIA.Tests
{
    /// <summary>
    /// GlobalData.Cargar sobre la carpeta Data que se entrega con IXVINIA.
    /// </summary>
    [Collection("GlobalData")]
    public class CargaDatosTests
    {
        /// <summary>
        /// The folder is set before loading because Cargar reads from CurrentDirectory. Every test
        /// calls this first, since other tests may leave GlobalData holding fixtures.
        /// </summary>
        static void CargarDesde(string carpeta)
        {
            GlobalData.CurrentDirectory = carpeta;
            GlobalData.Cargar();
        }

        /// <summary>
        /// Names the file after the element type, for example List&lt;Persona&gt; goes to
        /// Persona.xml under DataDir, which is where Cargar reads it back.
        /// </summary>
        static void Escribir<T>(string carpeta, List<T> lista)
        {
            using (TextWriter writer = new StreamWriter(Path.Combine(carpeta, GlobalData.DataDir, typeof(T).Name + ".xml")))
                new XmlSerializer(typeof(List<T>)).Serialize(writer, lista);
        }

        [Fact]
        public void Cargar_LlenaLasListasYEnlazaPersonasYPlanes()
        {
            // The build output holds the Data folder shipped with IXVINIA, so this loads the real
            // data.
            CargarDesde(AppDomain.CurrentDomain.BaseDirectory);

            // An empty list fails the test, so a missing or empty shipped file is caught for each
            // of these lists.
            foreach (var lista in new System.Collections.IList[] { GlobalData.Departamentos, GlobalData.Municipios, GlobalData.MotivosNoRealizacionPlan, GlobalData.EstadoPlan,
                GlobalData.TipoIdentificacion, GlobalData.Personas, GlobalData.Usuarios, GlobalData.Planes, GlobalData.PlanPersonas, GlobalData.Operadores,
                GlobalData.CierrePlanes, GlobalData.NtraPrincipal, GlobalData.Modalidades, GlobalData.Sexoes, GlobalData.Generos, GlobalData.OSexuales,
                GlobalData.Etnias, GlobalData.Epses, GlobalData.Dircortas, GlobalData.Letrases, GlobalData.Pcardinal, GlobalData.Biss, GlobalData.Alertas,
                GlobalData.EstadoAlertas, GlobalData.TipoAlertas, GlobalData.Direcciones })
                Assert.NotEmpty(lista);

            // Assert.Same checks identity, not equality, so each link must point at the very
            // object in Personas and Planes. Single also fails if the id is absent or repeated.
            foreach (PlanPersona pp in GlobalData.PlanPersonas)
            {
                Assert.Same(GlobalData.Personas.Single(z => z.IdPersona == pp.IdPersona), pp.Persona);
                Assert.Same(GlobalData.Planes.Single(z => z.IdPlan == pp.IdPlan), pp.PlanAtencion);
            }
            // Usuarios.Single also requires exactly one user in the shipped data.
            Assert.Same(GlobalData.Personas.Single(z => z.IdPersona == GlobalData.Usuarios.Single().IdPersona), GlobalData.Usuarios[0].Persona);
        }

        [Fact]
        public void DatosEntregados_CumplenLasReglasDeLasPantallas()
        {
            CargarDesde(AppDomain.CurrentDomain.BaseDirectory);

            // EditPersona elige por posición en los combos.
            Assert.Equal(new[] { "PA", "RC", "TI", "CC", "CE", "IN" }, GlobalData.TipoIdentificacion.Select(z => z.IdTipoIdentificacion));
            Assert.Equal(new[] { "M", "F", "I" }, GlobalData.Sexoes.Select(z => z.idsexo));
            // Only the first three orientations are fixed; any further entries are not checked.
            Assert.Equal(new[] { "H", "O", "B" }, GlobalData.OSexuales.Take(3).Select(z => z.idOsexual));
            // Gender ids must run "1", "2", … up to the count, in order; for example, three
            // genders must be "1", "2", "3".
            Assert.Equal(Enumerable.Range(1, GlobalData.Generos.Count).Select(i => i.ToString()), GlobalData.Generos.Select(z => z.idgenero));
            Assert.Equal(Enumerable.Range(1, GlobalData.Etnias.Count).Select(i => i.ToString()), GlobalData.Etnias.Select(z => z.idPEtnica));
            // EPS ids are compared as decimals 1..n, in list order.
            Assert.Equal(Enumerable.Range(1, GlobalData.Epses.Count).Select(i => (decimal)i), GlobalData.Epses.Select(z => z.IdEPS));

            // Un solo usuario, con su contraseña cifrada con GlobalData.EKey.
            Encryption.Decrypt(GlobalData.Usuarios.Single().Password, GlobalData.EKey);
            // Cada plan tiene un solo representante; cada alerta muestra su persona y su tipo.
            foreach (PlanAtencion plan in GlobalData.Planes)
                Assert.Single(GlobalData.PlanPersonas, z => z.IdPlan == plan.IdPlan && z.Principal == 1);
            // NCompleto throws when the alert's person is not loaded, so this also checks that
            // each alert's IdPersona exists.
            foreach (Alerta alerta in GlobalData.Alertas)
                Assert.NotEmpty(alerta.NCompleto + alerta.Descripcion);
            // Los nombres que filtran las búsquedas nunca son nulos.
            Assert.All(GlobalData.Personas, p => Assert.All(new[] { p.PrimerNombre, p.SegundoNombre, p.PrimerApellido, p.SegundoApellido, p.NumeroIdentidad }, Assert.NotNull));
        }

        [Fact]
        public void Cargar_LeeLoQueEscribenLasPantallasYUnArchivoFaltanteDaListaVacia()
        {
            CargarDesde(AppDomain.CurrentDomain.BaseDirectory);
            // A new GUID-named folder keeps runs apart and leaves the shipped data unchanged.
            string carpeta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(carpeta, GlobalData.DataDir));
            // Copies every shipped file so the lists not rewritten below reload as they were.
            foreach (string archivo in Directory.GetFiles(Path.Combine(GlobalData.CurrentDirectory, GlobalData.DataDir)))
                File.Copy(archivo, Path.Combine(carpeta, GlobalData.DataDir, Path.GetFileName(archivo)));

            // Como CPersona: una persona nueva con id máximo + 1 y su alerta.
            Persona nueva = new Persona { IdPersona = GlobalData.Personas.Max(z => z.IdPersona) + 1, IdTipoIdentificacion = "CC", NumeroIdentidad = "900", PrimerNombre = "NUEVA",
                SegundoNombre = " ", PrimerApellido = "PERSONA", SegundoApellido = " ", Sexo = "F", OrientacionSexual = "H", RegimenSalud = "0", IdDepartamento = 5, IdMunicipio = 1 };
            // The additions touch only the in-memory lists; they reach the temporary folder
            // through Escribir.
            GlobalData.Personas.Add(nueva);
            GlobalData.Alertas.Add(new Alerta { IdAlerta = GlobalData.Alertas.Max(z => z.IdAlerta) + 1, IdEstadoAlerta = 1, IdTipoAlerta = 1, IdPersona = nueva.IdPersona,
                UrlResolverProblema = "/Persona/Persona/" + nueva.IdPersona, IdUsuario = GlobalData.Usuarios.Single().IdUsuario, FechaAlerta = DateTime.Today });
            // Como UCBuscarPersona: la persona se vincula al primer plan.
            PlanAtencion plan = GlobalData.Planes[0];
            GlobalData.PlanPersonas.Add(new PlanPersona { IdPlanPersona = GlobalData.PlanPersonas.Max(z => z.IdPlanPersona) + 1, IdPlan = plan.IdPlan, IdPersona = nueva.IdPersona,
                Habilitado = 1, Persona = nueva, PlanAtencion = plan });
            Escribir(carpeta, GlobalData.Personas);
            Escribir(carpeta, GlobalData.Alertas);
            Escribir(carpeta, GlobalData.PlanPersonas);
            // Como Contrasena: Usuario.xml con el único usuario.
            GlobalData.Usuarios[0].Password = Encryption.Encrypt("otra", GlobalData.EKey);
            Escribir(carpeta, GlobalData.Usuarios);
            // Deleting Operador.xml tests the missing-file case: after reloading, Operadores must
            // be an empty list, not null.
            File.Delete(Path.Combine(carpeta, GlobalData.DataDir, "Operador.xml"));

            // From here GlobalData reflects the files in the temporary folder.
            CargarDesde(carpeta);

            Persona leida = GlobalData.Personas.Single(z => z.IdPersona == nueva.IdPersona);
            Assert.Equal("NUEVA", leida.PrimerNombre);
            // Department 5, municipio 1 resolves to MEDELLÍN in the shipped municipios, so
            // Municipio is looked up by the person's ids after the reload.
            Assert.Equal("MEDELLÍN", leida.Municipio.NombreMunicipio);
            // The alert's NCompleto is found through its IdPersona, so it equals the reloaded
            // person's full name.
            Assert.Equal(leida.NombreCompleto, GlobalData.Alertas.Single(z => z.IdPersona == nueva.IdPersona).NCompleto);
            PlanPersona vinculo = GlobalData.PlanPersonas.Single(z => z.IdPersona == nueva.IdPersona);
            // The reloaded link is the same object as the person in Personas, so Cargar relinks by
            // id after reading.
            Assert.Same(leida, vinculo.Persona);
            Assert.Same(GlobalData.Planes.Single(z => z.IdPlan == plan.IdPlan), vinculo.PlanAtencion);
            // The password written encrypted with EKey must decrypt back to "otra".
            Assert.Equal("otra", Encryption.Decrypt(GlobalData.Usuarios.Single().Password, GlobalData.EKey));
            Assert.Same(GlobalData.Personas.Single(z => z.IdPersona == GlobalData.Usuarios[0].IdPersona), GlobalData.Usuarios[0].Persona);
            Assert.NotNull(GlobalData.Operadores);
            Assert.Empty(GlobalData.Operadores);
            Directory.Delete(carpeta, true);
        }
    }
}

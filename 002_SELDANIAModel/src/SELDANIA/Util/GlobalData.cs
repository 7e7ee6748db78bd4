/*
 * Keeps the application's data in static lists that any code can read and replace, one list per
 * entity type, each filled from its own XML file. Cargar reads every list through Leer and then
 * joins PlanPersona and Usuario records to their Persona and PlanAtencion by id. CurrentDirectory
 * must be set before Cargar or Leer runs, because every file path is built from it.
 */
using SELDANIA.Model;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace SELDANIA.Util
{
    public static class GlobalData
    {
        /// <summary>
        /// Subfolder under CurrentDirectory that holds every XML file, so changing it moves where
        /// all lists are read from.
        /// </summary>
        public static string DataDir = "Data";

        public static List<Departamento> Departamentos { get; set; }

        public static List<Municipio> Municipios { get; set; }

        public static List<MotivoNoRealizacionPlan> MotivosNoRealizacionPlan { get; set; }

        public static List<EstadoPlan> EstadoPlan { get; set; }

        public static List<TipoIdentificacion> TipoIdentificacion { get; set; }

        public static List<Persona> Personas { get; set; }

        public static List<Usuario> Usuarios { get; set; }

        public static List<PlanAtencion> Planes { get; set; }

        public static List<PlanPersona> PlanPersonas { get; set; }

        public static List<Operador> Operadores { get; set; }

        public static List<CierrePlan> CierrePlanes { get; set; }

        public static List<NtrabajoPrincipal> NtraPrincipal { get; set; }

        public static List<Modalidad> Modalidades { get; set; }

        public static List<Sexo> Sexoes { get; set; }

        public static List<Genero> Generos { get; set; }

        public static List<OSexual> OSexuales { get; set; }

        public static List<PEtnica> Etnias { get; set; }

        public static List<XIEps> Epses { get; set; }

        public static List<Dircorta> Dircortas { get; set; }

        public static List<Letras> Letrases { get; set; }

        public static List<PCardinales> Pcardinal { get; set; }

        public static List<Bis> Biss { get; set; }

        public static List<Alerta> Alertas { get; set; }

        public static List<EstadoAlerta> EstadoAlertas { get; set; }

        public static List<TipoAlerta> TipoAlertas { get; set; }

        public static List<Direccion> Direcciones { get; set; }



        /// <summary>
        /// Must be non-null before any read, since Path.Combine throws ArgumentNullException on a
        /// null part.
        /// </summary>
        public static string CurrentDirectory { get; set; }

        public static int LastWindow { get; set; }

        public static string Direccion { get; set; }

        public static string EKey = "REPLACE_WITH_24CHAR_KEY*";

        public static bool LogIn { get; set; }

        /// <summary>
        /// Llena cada lista con su archivo &lt;CurrentDirectory&gt;\&lt;DataDir&gt;\&lt;Tipo&gt;.xml (vacía si el archivo
        /// aún no existe) y enlaza cada PlanPersona y Usuario con la Persona y el plan cargados.
        /// </summary>
        public static void Cargar()
        {
            // All lists are read before the linking loops below, so Personas and Planes are
            // already filled when the lookups run.
            Departamentos = Leer<Departamento>();
            Municipios = Leer<Municipio>();
            MotivosNoRealizacionPlan = Leer<MotivoNoRealizacionPlan>();
            EstadoPlan = Leer<EstadoPlan>();
            TipoIdentificacion = Leer<TipoIdentificacion>();
            Personas = Leer<Persona>();
            Usuarios = Leer<Usuario>();
            Planes = Leer<PlanAtencion>();
            PlanPersonas = Leer<PlanPersona>();
            Operadores = Leer<Operador>();
            CierrePlanes = Leer<CierrePlan>();
            NtraPrincipal = Leer<NtrabajoPrincipal>();
            Modalidades = Leer<Modalidad>();
            Sexoes = Leer<Sexo>();
            Generos = Leer<Genero>();
            OSexuales = Leer<OSexual>();
            Etnias = Leer<PEtnica>();
            Epses = Leer<XIEps>();
            Dircortas = Leer<Dircorta>();
            Letrases = Leer<Letras>();
            Pcardinal = Leer<PCardinales>();
            Biss = Leer<Bis>();
            Alertas = Leer<Alerta>();
            EstadoAlertas = Leer<EstadoAlerta>();
            TipoAlertas = Leer<TipoAlerta>();
            Direcciones = Leer<Direccion>();

            // SingleOrDefault leaves the reference null when no match exists, for example
            // pp.IdPersona 5 with no Persona 5. It throws InvalidOperationException when two
            // records share the id, which stops the whole load.
            foreach (PlanPersona pp in PlanPersonas)
            {
                pp.Persona = Personas.SingleOrDefault(z => z.IdPersona == pp.IdPersona);
                pp.PlanAtencion = Planes.SingleOrDefault(z => z.IdPlan == pp.IdPlan);
            }
            // Same lookup for users, so a Usuario whose IdPersona is missing keeps a null Persona.
            foreach (Usuario u in Usuarios)
                u.Persona = Personas.SingleOrDefault(z => z.IdPersona == u.IdPersona);
        }

        /// <summary>
        /// Lista guardada en &lt;CurrentDirectory&gt;\&lt;DataDir&gt;\&lt;Tipo&gt;.xml, o vacía si el archivo aún no existe.
        /// </summary>
        public static List<T> Leer<T>()
        {
            // The file name comes from the type name, so Leer<Municipio>() reads
            // Data\Municipio.xml under CurrentDirectory, and renaming a model class changes which
            // file it reads.
            string archivo = Path.Combine(CurrentDirectory, DataDir, typeof(T).Name + ".xml");
            // Returning an empty list instead of null lets Cargar's loops and other callers
            // iterate without null checks.
            if (!File.Exists(archivo))
                return new List<T>();
            // XmlSerializer expects the root element it writes for List<T>, such as
            // ArrayOfMunicipio, and throws InvalidOperationException on malformed content. The
            // using block closes the file even when deserialization fails.
            using (TextReader reader = new StreamReader(archivo))
                return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(reader);
        }
    }
}

/*
 * Describes an application version by code and date, with a decimal mandatory-update flag and its
 * list of files.
 */
using System;
using System.Collections.Generic;

namespace SELDANIA.Model
{
    public class VersionAppLocal
    {
        public decimal IdVersion { get; set; }
        public string CodVersion { get; set; }
        public DateTime FechaVersion { get; set; }
        public decimal ActualizacionObligatoria { get; set; }
        public List<ArchivoVersion> ArchivoVersions { get; set; }
    }
}

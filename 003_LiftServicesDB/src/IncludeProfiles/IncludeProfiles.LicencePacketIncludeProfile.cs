/*
 * Holds a set of independent on/off flags, each false after construction, named after the related
 * licence packet data a caller asks to include. The class is marked Serializable and has only
 * auto-properties, so it travels between callers as plain data.
 */
using System;
using System.Xml.Serialization;
using LiftServicesDB.Util;

namespace LiftServicesDB.IncludeProfiles
{
    [Serializable()]
    public class LicencePacketIncludeProfile
    {
        public LicencePacketIncludeProfile()
        {
        }

        public bool IncludeSubject { get; set; }
        public bool IncludeSeriesStructure { get; set; }
        public bool IncludeHomeAreas { get; set; }
        public bool IncludeDynamicExercisesHomeArea { get; set; }
        public bool IncludeExerciseSeverityCollection { get; set; }
        public bool IncludeOrderNumber { get; set; }
        public bool IncludeDynamicExercises { get; set; }
        public bool IncludeFirstLesson { get; set; }
        public bool IncludeFirstLessonSeries { get; set; }
        public bool IncludeLastLesson { get; set; }
        public bool IncludeLastLessonSeries { get; set; }
        public bool IncludeDownloadUris { get; set; }
        public bool IncludeLicences { get; set; }
        public bool IncludeOrderNumberClearedInfo { get; set; }
    }
}

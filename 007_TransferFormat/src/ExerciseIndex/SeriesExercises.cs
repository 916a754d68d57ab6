/*
 * Indexes the exercise headers of one series by lesson number and then by area, leaving the
 * per-lesson work to LessonExercises. Each lookup scans the lesson list in order and uses the
 * first lesson whose number matches. Adding to a missing lesson creates it, and querying one reads
 * as empty or zero. The GetExercises overloads flatten their results across lessons in list order.
 */
using System;
using System.Collections.ObjectModel;

namespace TransferFormat.ExerciseIndex
{
     [Serializable]
    public class SeriesExercises
    {
        private string m_strSeriesName;
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public string SeriesName
        {
            get { return m_strSeriesName; }
            set { m_strSeriesName = value; }
        }

        private string m_strSeriesCode;
        [System.Xml.Serialization.XmlElement(Order = 2)]
        public string SeriesCode
        {
            get { return m_strSeriesCode; }
            set { m_strSeriesCode = value; }
        }

        private Collection<LessonExercises> m_oLessonExercises;
        [System.Xml.Serialization.XmlElement(Order = 3)]
        public Collection<LessonExercises> LessonExercises
        {
            get { return m_oLessonExercises; }
            set { m_oLessonExercises = value; }
        }

        /// <summary>
        /// The two-argument constructor chains here, so the lesson list exists right after either
        /// constructor.
        /// </summary>
        public SeriesExercises()
        {
            m_oLessonExercises = new Collection<LessonExercises>();
        }

        public SeriesExercises(string strSeriesName, string strSeriesCode)
            : this()
        {
            this.m_strSeriesName = strSeriesName;
            this.m_strSeriesCode = strSeriesCode;
        }

        /// <summary>
        /// Returns the lesson's own AddExercise result when the lesson exists. A new lesson is
        /// appended at the end, and true is returned whatever its first AddExercise reports; for
        /// example, lessons 3 and 1 added in that order stay in that order.
        /// </summary>
        public bool AddExercise(int iLesson, int iArea, ExerciseHeader oExercise)
        {
            foreach (LessonExercises oLessonExercises in m_oLessonExercises)
            {
                if (oLessonExercises.Lesson == iLesson)
                {
                    return oLessonExercises.AddExercise(iArea, oExercise);
                }
            }
            LessonExercises oNewLessonExercises = new LessonExercises(iLesson);
            oNewLessonExercises.AddExercise(iArea, oExercise);
            m_oLessonExercises.Add(oNewLessonExercises);
            return true;
        }

        public Collection<ExerciseHeader> GetExercises(int iLesson, int iArea)
        {
            foreach (LessonExercises oLessonExercises in m_oLessonExercises)
            {
                if (oLessonExercises.Lesson == iLesson)
                {
                    return oLessonExercises.GetExercises(iArea);
                
                }
            }
            // An unknown lesson gives a new empty collection rather than null.
            return new Collection<ExerciseHeader>();
        }

        /// <summary>
        /// Gathers one area across all lessons; for example, area 2 from lessons 1 and 4 yields
        /// lesson 1's headers, then lesson 4's.
        /// </summary>
        public Collection<ExerciseHeader> GetExercises(int iArea)
        {
            Collection<ExerciseHeader> oSeriesExerciseHeaders = new Collection<ExerciseHeader>();
            foreach (LessonExercises oLessonExercises in m_oLessonExercises)
            {
                foreach (ExerciseHeader oExerciseHeader in oLessonExercises.GetExercises(iArea))
                { 
                    oSeriesExerciseHeaders.Add(oExerciseHeader);
                }
            }
            return oSeriesExerciseHeaders;
        }

        public Collection<ExerciseHeader> GetExercises()
        {
            // All headers of the series, lesson by lesson, each in the order its lesson returns
            // them.
            Collection<ExerciseHeader> oExerciseHeaders = new Collection<ExerciseHeader>();            
            foreach (LessonExercises oLessonExercises in m_oLessonExercises)
            {
                foreach (ExerciseHeader oExerciseHeader in oLessonExercises.GetExercises())
                {
                    oExerciseHeaders.Add(oExerciseHeader);
                }
            }
            return oExerciseHeaders;
        }

        public int GetAreaExerciseCount(int iLesson, int iArea)
        {
            foreach (LessonExercises oLessonExercises in m_oLessonExercises)
            {
                if (oLessonExercises.Lesson == iLesson)
                {
                    return oLessonExercises.GetAreaExerciseCount(iArea);
                }
            }
            // 0 covers a lesson number that is not in the list.
            return 0;
        }
    }
}

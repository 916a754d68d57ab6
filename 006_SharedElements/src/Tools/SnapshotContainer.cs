namespace SharedElements.Tools {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Reflection;
    using log4net;
    using System.Windows.Controls;
    using TransferFormat;
    using TransferFormat.Freehand;

    /// <summary>
    /// SnapshotContainer
    /// </summary>
    /// <example>
    ///     VorherigeVersion
    ///     Undo();
    ///     currentVersion--;
    /// </example>
    /// <example>
    ///     NachfolgendeVersion
    ///     Redo();
    ///     currentVersion++;
    /// </example>
    public class SnapshotContainer : INotifyPropertyChanged, IDisposable {
        /// <summary>
        /// Log4Net
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Liste der Versionen
        /// </summary>
        private readonly Collection<Exercise> m_oExerciseSnapshots = new Collection<Exercise>();
        /// <summary>
        /// Aktuelle Version
        /// </summary>
        private int m_iCurrentVersion;
        /// <summary>
        /// List with open transactions
        /// </summary>
        private readonly Stack<string> m_oTransactionStack = new Stack<string>();
        /// <summary>
        /// User control to implement, if necessary, the special snapshot.
        /// </summary>
        private UserControl m_oExerciseGUIControl = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="SnapshotContainer"/> class.
        /// </summary>
        /// <param name="oExercise">The o exercise.</param>
        public SnapshotContainer(Exercise oExercise) {
            // The constructor always stores a first snapshot, because no transaction can be open
            // yet.
            if (null == oExercise) {
                throw new ArgumentNullException("oExercise");
            }
            // The initial snapshot becomes version 0, so CanUndo starts false.
            this.DoSnapshot(oExercise);
        }

        /// <summary>
        /// User control to implement, if necessary, the special snapshot.
        /// </summary>
        public UserControl ExerciseGUIControl {
            get {
                return this.m_oExerciseGUIControl;
            }
            set {
                this.m_oExerciseGUIControl = value;
            }
        }

        /// <summary>
        /// Generates a new snapshot out of the <see cref="Exercise"/>.
        /// All snapshots greater <see cref="m_iCurrentVersion"/> are purged.
        /// </summary>
        /// <param name="oExercise"><see cref="Exercise"/> to generate copy</param>
        public void DoSnapshot(Exercise oExercise) {
            if (null == oExercise) {
                throw new ArgumentNullException("oExercise");
            }

            // only allow snapshots for completed transactions
            if (0 != this.m_oTransactionStack.Count) {
                return;
            }

            // first we do a special snapshot, if the control is available.
            if (m_oExerciseGUIControl != null) {
                // Only a public method with exactly this name is found, and Invoke passes no
                // arguments, so it must take none. It runs before the copy below.
                MethodInfo oMethodInfo = m_oExerciseGUIControl.GetType().GetMethod("DoSpecialExerciseSnapshot");
                if (oMethodInfo != null) {
                    oMethodInfo.Invoke(m_oExerciseGUIControl, null);
                }
            }

            // purge old Versions
            while (m_iCurrentVersion < m_oExerciseSnapshots.Count - 1) {
                Exercise exercise = this.m_oExerciseSnapshots[this.m_oExerciseSnapshots.Count - 1];
                // Each entry is taken out of the list before it is disposed, so the list never
                // holds a disposed snapshot.
                this.m_oExerciseSnapshots.RemoveAt(this.m_oExerciseSnapshots.Count - 1);
                exercise.Dispose();
            }

            // Limit Version Count to 20
            while (this.m_oExerciseSnapshots.Count > 20) {
                // Trims from index 0, the oldest snapshot, so the undo depth stays bounded while
                // the newest versions are kept.
                Exercise oldest = this.m_oExerciseSnapshots[0];
                this.m_oExerciseSnapshots.RemoveAt(0);
                oldest.Dispose();
            }

            // Add new Snapshot and Copy Exercise
            if (oExercise is GeometryExercise) {
                m_oExerciseSnapshots.Add(((GeometryExercise)oExercise).DoSnapshotCopy());
            } else {
                m_oExerciseSnapshots.Add(oExercise.Copy());
            }
            // The new snapshot is always the current version, so CanRedo is false after every
            // snapshot.
            m_iCurrentVersion = m_oExerciseSnapshots.Count - 1;

            // some notifications
            OnPropertyChanged("CanRedo");
            OnPropertyChanged("CanUndo");
        }

        /// <summary>
        /// Verwirft alle Snapshots und setzt das Snapshotsytem zurück.
        /// </summary>
        /// <param name="oExercise">Übung, die als neuer erster Snapshot dient</param>
        public void ClearSnapshots(Exercise oExercise) {
            if (null == oExercise) {
                throw new ArgumentNullException("oExercise");
            }
            // Old snapshots are disposed and replaced by one copy at version 0. Open transactions
            // are left as they are.
            foreach (Exercise exercise in m_oExerciseSnapshots) {
                exercise.Dispose();
            }
            this.m_oExerciseSnapshots.Clear();
            this.m_oExerciseSnapshots.Add(oExercise.Copy());
            m_iCurrentVersion = m_oExerciseSnapshots.Count - 1;
            // some notifications
            OnPropertyChanged("CanRedo");
            OnPropertyChanged("CanUndo");
        }

        /// <summary>
        /// Gibt die Snapshotversion der vorherigen Version zurück.
        /// Vorausgesetzt es gibt eine vorherige Version
        /// </summary>
        /// <returns>Vorherige Version der Übung</returns>
        public Exercise Undo() {
            // Clamped at 0: at the first version Undo returns that same snapshot and still raises
            // both notifications.
            this.m_iCurrentVersion--;
            if (this.m_iCurrentVersion < 0) {
                this.m_iCurrentVersion = 0;
            }
            
            // some notifications
            OnPropertyChanged("CanRedo");
            OnPropertyChanged("CanUndo");

            // The caller receives the stored snapshot itself.
            return this.m_oExerciseSnapshots[this.m_iCurrentVersion];
        }

        /// <summary>
        /// Gibt aktuellen Snapshot zurück
        /// </summary>
        /// <returns>Aktuelle Version der Übung oder null</returns>
        public Exercise Current() {
            // The list is empty only after Dispose.
            if (this.m_oExerciseSnapshots.Count > 0) {
                return this.m_oExerciseSnapshots[this.m_iCurrentVersion];
            }
            return null;
        }

        /// <summary>
        /// Returns the snapshot version of the next version.
        /// There must be one, next version.
        /// </summary>
        /// <returns>Next version of the exercise</returns>
        public Exercise Redo() {
            // Clamped at the last index: with no newer version, Redo returns the current snapshot.
            this.m_iCurrentVersion++;
            if (this.m_iCurrentVersion >= this.m_oExerciseSnapshots.Count) {
                this.m_iCurrentVersion = this.m_oExerciseSnapshots.Count - 1;
            }
            // some notifications
            OnPropertyChanged("CanRedo");
            OnPropertyChanged("CanUndo");

            return this.m_oExerciseSnapshots[this.m_iCurrentVersion];
        }

        /// <summary>
        /// Starts a transaction, that is, it will no longer do snapshots (only initial)
        /// </summary>
        /// <param name="strCallerIdentifier">ID to check transaction pairs</param>
        public void StartTransaction(string strCallerIdentifier) {
            // An empty identifier is rejected too, and also surfaces as ArgumentNullException.
            if (string.IsNullOrEmpty(strCallerIdentifier)) {
                throw new ArgumentNullException("strCallerIdentifier");
            }

            // Transactions nest. Identifiers may repeat, and each EndTransaction closes the most
            // recently started one.
            this.m_oTransactionStack.Push(strCallerIdentifier);
        }

        /// <summary>
        /// Ends a transaction
        /// </summary>
        /// <param name="strCallerIdentifier">ID to check transaction pairs</param>
        public void EndTransaction(string strCallerIdentifier) {
            if (string.IsNullOrEmpty(strCallerIdentifier)) {
                throw new ArgumentNullException("strCallerIdentifier");
            }

            // Transactions must end in reverse order of their start. On a mismatch the stack is
            // left unchanged.
            if ((this.m_oTransactionStack.Count == 0) || !string.Equals(this.m_oTransactionStack.Peek(), strCallerIdentifier)) {
                Log.Error("Transactionstack mismatch!");
                throw new ArgumentException("Transactionstack mismatch!");
            }

            this.m_oTransactionStack.Pop();
        }

        /// <summary>
        /// Gibt zurück, ob eine vorherige Version vorhanden ist.
        /// </summary>
        /// <value><c>true</c> if [can undo]; otherwise, <c>false</c>.</value>
        public bool CanUndo {
            get {
                // With 3 snapshots at version 1, both CanUndo and CanRedo are true.
                return (this.m_iCurrentVersion > 0);
            }
        }

        /// <summary>
        /// Gibt zurück, ob eine nachfolgende Version vorhanden ist.
        /// </summary>
        /// <value><c>true</c> if [can redo]; otherwise, <c>false</c>.</value>
        public bool CanRedo {
            get {
                return (this.m_iCurrentVersion < (this.m_oExerciseSnapshots.Count - 1));
            }
        }

        /// <summary>
        /// Gets the open transaction count.
        /// </summary>
        /// <value>The open transaction count.</value>
        public int OpenTransactionCount {
            get {
                return this.m_oTransactionStack.Count;
            }
        }

        /// <summary>
        /// Event for propertychanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Event Help
        /// </summary>
        protected void OnPropertyChanged(string strObjectName) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // Clearing the open transactions lets later DoSnapshot calls through again.
                this.m_oTransactionStack.Clear();
                foreach (Exercise exercise in m_oExerciseSnapshots) {
                    exercise.Dispose();
                }
                this.m_oExerciseSnapshots.Clear();   
            }
        }
    }
}

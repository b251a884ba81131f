namespace DALVIZO.AppDesigner.Core.Patterns
{
    /// <summary>
    /// Chooses where a shared lock runs queued work: LockedThread keeps every step on the thread
    /// that took the lock, UnlockedThread builds the lock on a new thread for each asynchronous
    /// call. LockedThread is the first member, so it is the default value.
    /// </summary>
    public enum LockOptions
    {
        /// <summary>
        /// <para>Die Arbeitsschritte werden auf dem Thread ausgeführt, welcher den Lock aufgebaut hat.</para>
        /// <para>PRO: Der Rest der Anwendung muss nicht auf asynchroner Methoden angepasst werden.</para>
        /// <para>Kontra: Die Oberfläche kann bei sehr langen AUsführungszeiten einfrieren.</para>
        /// </summary>
        LockedThread,
        /// <summary>
        /// <para>Beim Lock öffnen wird der Lock für jeden neuen Async Aufruf asynchron auf einem neuen Thread zum Ausführen der Arbeiten erstell aufgebaut.</para>
        /// <para>Pro: Die Benutzeroberfläche bleibt immer responsive. Von außen kommen in rasche folge mehere Aufrufe die alle innerhalb des gleichen synchronen Calls des Locs passieren.</para>
        /// <para>Kontra: Der aufrufende Code muss nun immer mit Lock.Exectue() und lock.ExecuteAsync() abtesten, ob der arbeitende Code parallel auf mehreren Threads aufgerufen wird.</para>
        /// </summary>
        UnlockedThread
    }
}

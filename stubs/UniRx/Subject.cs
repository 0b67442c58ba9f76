// Stand-in for UniRx (Reactive Extensions for Unity), which no registry here serves:
// only the Subject and the Subscribe(Action) extension that EventManager and the scripts call.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public class Subject<T> : IObservable<T>
    {
        private List<IObserver<T>> observers = new List<IObserver<T>>();

        public void OnNext(T value)
        {
            foreach (IObserver<T> observer in observers.ToArray())
            {
                observer.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observers.Add(observer);
            return new Subscription(() => observers.Remove(observer));
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new Observer<T>(onNext));
        }
    }

    internal class Observer<T> : IObserver<T>
    {
        private Action<T> onNext;

        public Observer(Action<T> onNext) { this.onNext = onNext; }
        public void OnNext(T value) { onNext(value); }
        public void OnError(Exception error) { }
        public void OnCompleted() { }
    }

    internal class Subscription : IDisposable
    {
        private Action dispose;

        public Subscription(Action dispose) { this.dispose = dispose; }
        public void Dispose() { dispose(); }
    }
}

// Leaderboard.cs imports it and calls nothing of it.
namespace UniRx.Triggers
{
}

// Stand-in for UniTask (Cysharp.Threading.Tasks): Delay only. The awaiting method goes on in
// UnityHost's frame loop once that much game time has passed, on the same thread.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public readonly struct UniTask
    {
        private readonly TimeSpan _delay;

        private UniTask(TimeSpan delay) => _delay = delay;

        public static UniTask Delay(TimeSpan delay) => new UniTask(delay);

        public Awaiter GetAwaiter() => new Awaiter(_delay);

        public readonly struct Awaiter : INotifyCompletion
        {
            private readonly TimeSpan _delay;

            public Awaiter(TimeSpan delay) => _delay = delay;

            public bool IsCompleted => false;

            public void GetResult()
            {
            }

            public void OnCompleted(Action continuation) => UnityHost.Schedule(_delay.TotalSeconds, continuation);
        }
    }
}

// Stand-in for UnityEngine: see README.md.

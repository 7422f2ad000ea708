// Stand-in for Plugins: see README.md.

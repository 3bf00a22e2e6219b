// Stand-in for the management console (host) libraries; the types live in one folder per namespace.

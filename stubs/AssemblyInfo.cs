// The stand-in's assembly attributes: the host's members that tests and the example call are public.

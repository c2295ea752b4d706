// Stand-in for the PDM API and the mail/calendar service: see StubServer.
PdmServer.StubServer.Create(args).Run();

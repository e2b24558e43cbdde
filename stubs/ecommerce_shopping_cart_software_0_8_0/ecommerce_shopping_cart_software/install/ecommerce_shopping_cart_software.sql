-- Stand-in for the shop package's schema: the store settings table.
CREATE TABLE IF NOT EXISTS configuration (
  configuration_key VARCHAR(64) NOT NULL PRIMARY KEY,
  configuration_value TEXT NOT NULL
);
